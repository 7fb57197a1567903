/*
 * xUnit tests that build a TestReport, write it, reopen the file read-only and check the Word
 * package. They cover its parts and styles, the A4 page and its orientation, the project table
 * rows, the header logo and the unit conversion helpers. Most of them also run the Open XML
 * validator, so any schema error fails the test.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;

namespace Dravidor.Office.Tests
{
    public class DocxCreatorBaseTests
    {
        [Fact]
        public void Create_WritesAValidReportWithEveryPart()
        {
            // A single bullet item makes the body use ListParagraph and the numbering part, and
            // both are checked below.
            var report = new TestReport { Content = r => r.Body.AppendMarkdown("- item") };
            using (WordprocessingDocument docx = report.Write())
            {
                MainDocumentPart main = docx.MainDocumentPart;
                // The test report's path has no extension, so this shows that the base adds .docx.
                Assert.EndsWith(".docx", report.FilePath);
                Assert.Empty(new OpenXmlValidator().Validate(docx));
                Assert.NotNull(main.FontTablePart);
                Assert.NotNull(main.DocumentSettingsPart);
                Assert.NotNull(main.ThemePart);
                // Both styles parts hold exactly 20 elements, so adding or removing a style breaks
                // these counts.
                Assert.Equal(20, main.StyleDefinitionsPart.Styles.ChildElements.Count);
                Assert.Equal(20, main.StylesWithEffectsPart.Styles.ChildElements.Count);
                // Every paragraph style the body uses is defined, the bullets' ListParagraph too.
                var styleIds = main.StyleDefinitionsPart.Styles.Elements<Style>().Select(s => s.StyleId.Value);
                Assert.All(main.Document.Body.Descendants<ParagraphStyleId>(), used => Assert.Contains(used.Val.Value, styleIds));
                // The bullets of AppendBullet refer to numbering id 1 at level 0.
                Numbering numbering = main.NumberingDefinitionsPart.Numbering;
                // Single throws if numbering id 1 is missing or defined twice, so this also checks
                // that it is unique.
                int abstractId = numbering.Elements<NumberingInstance>().Single(n => n.NumberID == 1).AbstractNumId.Val;
                Level level = numbering.Elements<AbstractNum>().Single(a => a.AbstractNumberId == abstractId).Elements<Level>().Single(l => l.LevelIndex == 0);
                Assert.Equal(NumberFormatValues.Bullet, level.NumberingFormat.Val.Value);
                Assert.Contains("Report title", main.HeaderParts.Single().Header.InnerText);
                // The footer holds exactly one PAGE field, which shows the page number.
                Assert.Equal(" PAGE ", main.FooterParts.Single().Footer.Descendants<SimpleField>().Single().Instruction);
                // The section properties must be the body's last child, after all the content.
                Assert.IsType<SectionProperties>(main.Document.Body.LastChild);
                Assert.Equal("Report title", docx.PackageProperties.Title);
            }
        }

        /// <summary>
        /// A4 is 11906 by 16838 twentieths of a point, and landscape swaps width and height. Header
        /// and footer are asked for only in the landscape case, so the two runs check each state.
        /// </summary>
        [Theory]
        [InlineData(true, 16838U, 11906U)]
        [InlineData(false, 11906U, 16838U)]
        public void Create_TurnsTheA4PageForLandscapeAndLeavesOutHeaderAndFooterWhenNotAsked(bool landscape, uint width, uint height)
        {
            var report = new TestReport
            {
                Orientation = landscape ? PageOrientationValues.Landscape : PageOrientationValues.Portrait,
                HasHeaderAndFooter = landscape
            };
            using (WordprocessingDocument docx = report.Write())
            {
                SectionProperties section = docx.MainDocumentPart.Document.Body.Elements<SectionProperties>().Single();
                PageSize size = section.GetFirstChild<PageSize>();
                Assert.Equal(width, size.Width.Value);
                Assert.Equal(height, size.Height.Value);
                // The header and footer references and the header part exist only when they are
                // asked for.
                Assert.Equal(landscape, section.Elements<HeaderReference>().Any());
                Assert.Equal(landscape, section.Elements<FooterReference>().Any());
                Assert.Equal(landscape, docx.MainDocumentPart.HeaderParts.Any());
                Assert.Empty(new OpenXmlValidator().Validate(docx));
            }
        }

        /// <summary>
        /// With an empty project and a null client only the Date row is left. In both cases the
        /// date is in the last row, formatted with "f" as full date and short time.
        /// </summary>
        [Theory]
        [InlineData("Bridge", "Acme", new[] { "Project", "Client", "Date" })]
        [InlineData("", null, new[] { "Date" })]
        public void AddProjectTable_AddsProjectAndClientRowsOnlyWhenTheyHaveNames(string project, string client, string[] labels)
        {
            var date = new DateTime(2026, 12, 13, 10, 30, 0);
            var report = new TestReport { ProjectName = project, ClientName = client, Content = r => r.AppendProjectTable(date) };
            using (WordprocessingDocument docx = report.Write())
            {
                Table table = docx.MainDocumentPart.Document.Body.Elements<Table>().Single();
                var rows = table.Elements<TableRow>().Select(row => row.Elements<TableCell>().Select(cell => cell.InnerText).ToArray()).ToList();
                Assert.Equal(labels, rows.Select(cells => cells[0]));
                Assert.Equal(date.ToString("f"), rows.Last()[1]);
                if (labels.Length == 3)
                    Assert.Equal(new[] { "Bridge", "Acme" }, rows.Take(2).Select(cells => cells[1]));
                // An empty line follows the table.
                Assert.Equal("", Assert.IsType<Paragraph>(table.NextSibling()).InnerText);
            }
        }

        [Theory]
        [InlineData("file", true)]
        [InlineData("missing file", false)]
        [InlineData("image", true)]
        public void Create_ShowsTheLogoInTheHeaderFromAFileOrElseFromLogoImage(string source, bool hasLogo)
        {
            // A 40 by 20 pixel bitmap serves both as LogoImage and as the PNG written to a temp
            // file.
            using (var bitmap = new Bitmap(40, 20))
            {
                // A name of a missing file gives no logo, even with a LogoImage.
                var report = new TestReport { Logo = source == "file" ? null : bitmap };
                // In the file case Logo is null, so a logo there can only come from the file.
                if (source == "file")
                {
                    report.LogoFileName = Path.GetTempFileName();
                    bitmap.Save(report.LogoFileName, ImageFormat.Png);
                }
                else if (source == "missing file")
                    report.LogoFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
                using (WordprocessingDocument docx = report.Write())
                {
                    HeaderPart header = docx.MainDocumentPart.HeaderParts.Single();
                    Assert.Equal(hasLogo, header.ImageParts.Any());
                    DW.Extent extent = header.Header.Descendants<DW.Extent>().SingleOrDefault();
                    Assert.Equal(hasLogo, extent != null);
                    if (hasLogo)
                    {
                        // The extent is in EMUs, 9525 per pixel at 96 dpi, so 40 pixels give
                        // 381000.
                        Assert.Equal(40 * 9525L, extent.Cx.Value);
                        Assert.Equal(20 * 9525L, extent.Cy.Value);
                        string embed = header.Header.Descendants<A.Blip>().Single().Embed;
                        // The blip's embed id must resolve to the header's own image part.
                        Assert.Same(header.ImageParts.Single(), header.GetPartById(embed));
                    }
                    Assert.Empty(new OpenXmlValidator().Validate(docx));
                }
            }
        }

        [Fact]
        public void UnitConversions()
        {
            // 10 gives 567 and 16 gives 800 fiftieths of a percent. 11 points give 22 half-points.
            // The tint is 255 minus the value in hex, so 0 gives FF and 255 gives 0.
            Assert.Equal(567, DocxCreatorBase.ToDxa(10));
            Assert.Equal("800", DocxCreatorBase.ToPct(16));
            Assert.Equal("22", DocxCreatorBase.ToHalfPoints(11));
            Assert.Equal("FF", DocxCreatorBase.ToTint(0));
            Assert.Equal("0", DocxCreatorBase.ToTint(255));
        }
    }
}
