/*
 * Tests of the Body, Table, TableRow and TableCell extension methods. Markdown lines and formatted
 * text are written through a TestReport, markdown prefixes are parsed on a bare Body, and tables
 * are built with the table helpers. The results are read back and checked element by element.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Linq;
using Xunit;

namespace Dravidor.Office.Tests
{
    public class DocxExtensionsTests
    {
        /// <summary>
        /// Returns null when the paragraph has no properties or no style, which the tests use for
        /// plain paragraphs.
        /// </summary>
        private static string StyleOf(Paragraph paragraph) => paragraph.ParagraphProperties?.ParagraphStyleId?.Val?.Value;

        [Fact]
        public void Report_WritesMarkdownAndFormattedText()
        {
            var report = new TestReport
            {
                Content = r =>
                {
                    foreach (string line in new[] { "# Title", "## Heading", "### Sub", "- item", "plain" })
                        r.Body.AppendMarkdown(line);
                    r.Body.Append("a" + Environment.NewLine + "b", true, true, 12);
                    r.Body.AppendLine();
                }
            };
            using (WordprocessingDocument docx = report.Write())
            {
                Assert.Empty(new OpenXmlValidator().Validate(docx));
                var paragraphs = docx.MainDocumentPart.Document.Body.Elements<Paragraph>().ToList();
                // # maps to Title, ## to Heading1, ### to Heading2 and - to ListParagraph; plain
                // text, the formatted text and AppendLine leave no style.
                Assert.Equal(new[] { "Title", "Heading1", "Heading2", "ListParagraph", null, null, null }, paragraphs.Select(StyleOf));
                // Prefixes and the space after them are stripped, and the new line in "a" +
                // NewLine + "b" adds no text, so it reads "ab".
                Assert.Equal(new[] { "Title", "Heading", "Sub", "item", "plain", "ab", "" }, paragraphs.Select(p => p.InnerText));
                Assert.Equal(1, paragraphs[3].ParagraphProperties.NumberingProperties.NumberingId.Val.Value);
                Run run = paragraphs[5].Elements<Run>().Single();
                Assert.NotNull(run.RunProperties.Bold);
                Assert.Equal("BF", run.RunProperties.Color.ThemeTint);
                // Font size 12 is stored as 24 half-points.
                Assert.Equal("24", run.RunProperties.FontSize.Val);
                // Skip(1) passes over the RunProperties; the new line became a Break between two
                // Text elements.
                Assert.Equal(new[] { "Text", "Break", "Text" }, run.ChildElements.Skip(1).Select(e => e.GetType().Name));
            }
        }

        [Fact]
        public void AppendMarkdown_NeedsTheSpaceAfterAPrefixAndTrimsAfterIt()
        {
            // A bare Body is enough here, since no package is written.
            var body = new Body();
            body.AppendMarkdown("#text");
            body.AppendMarkdown("-item");
            body.AppendMarkdown("##   spaced");
            var paragraphs = body.Elements<Paragraph>().ToList();
            // A prefix without a space after it stays plain text, while extra spaces after a
            // prefix are trimmed.
            Assert.Equal(new[] { null, null, "Heading1" }, paragraphs.Select(StyleOf));
            Assert.Equal(new[] { "#text", "-item", "spaced" }, paragraphs.Select(p => p.InnerText));
        }

        [Fact]
        public void Report_WritesTablesMadeWithTheHelpers()
        {
            var report = new TestReport
            {
                Content = r =>
                {
                    Table table = new Table();
                    table.SetDefaultProperties();
                    table.RemoveBorders();
                    table.SetTableLook(horizontalBand: false);
                    table.Append(new TableGrid(new GridColumn(), new GridColumn()));
                    TableRow row = table.AddNewRow();
                    row.AddNewCell("percent", 10, 16, JustificationValues.Center);
                    row.AddNewCell("dxa", 10, 10, TableWidthUnitValues.Dxa).CentreVertically();
                    TableCell spanned = row.AddNewCellNoSpacing("no spacing", 50);
                    spanned.AddSingleTopAndDoubleBottomBorder();
                    spanned.MergeCells(2);
                    row.SetRowHeight(10);
                    table.AddNewRow(1, true).Elements<TableCell>().Single().MergeCells(3);
                    r.Body.Append(table);
                }
            };
            using (WordprocessingDocument docx = report.Write())
            {
                // The table look's attributes are those of Word 2010.
                Assert.Empty(new OpenXmlValidator(FileFormatVersions.Office2010).Validate(docx));
                Table table = docx.MainDocumentPart.Document.Body.Elements<Table>().Single();
                TableProperties properties = table.GetFirstChild<TableProperties>();
                // SetDefaultProperties gives the LightShading style and a width of 5000 fiftieths
                // of a percent, the full width.
                Assert.Equal("LightShading", properties.TableStyle.Val);
                Assert.Equal("5000", properties.TableWidth.Width);
                Assert.Equal(BorderValues.None, properties.TableBorders.TopBorder.Val.Value);
                Assert.True(properties.TableLook.NoHorizontalBand);
                TableRow[] rows = table.Elements<TableRow>().ToArray();
                // SetRowHeight(10) stores 567, the same conversion as ToDxa(10).
                Assert.Equal(567U, rows[0].TableRowProperties.GetFirstChild<TableRowHeight>().Val.Value);
                TableCell[] cells = rows[0].Elements<TableCell>().ToArray();
                // Width 16 in percent is stored as 800, and font size 10 as 20 half-points.
                Assert.Equal("800", cells[0].TableCellProperties.TableCellWidth.Width);
                Assert.Equal(JustificationValues.Center, cells[0].Descendants<Justification>().Single().Val.Value);
                Assert.Equal("20", cells[0].Descendants<FontSize>().Single().Val);
                // With Dxa, the width 10 becomes 567.
                Assert.Equal("567", cells[1].TableCellProperties.TableCellWidth.Width);
                Assert.Equal(TableVerticalAlignmentValues.Center, cells[1].TableCellProperties.TableCellVerticalAlignment.Val.Value);
                Assert.Equal("NoSpacing", StyleOf(cells[2].Elements<Paragraph>().Single()));
                Assert.Equal(BorderValues.Double, cells[2].TableCellProperties.TableCellBorders.BottomBorder.Val.Value);
                // Merging the cell over two columns still leaves it exactly one width element.
                Assert.Single(cells[2].TableCellProperties.Elements<TableCellWidth>());
                TableCellProperties merged = rows[1].Elements<TableCell>().Single().TableCellProperties;
                // The second row's single cell, merged over three columns, gets a nil bottom
                // border and a grid span of 3.
                Assert.Equal(BorderValues.Nil, merged.TableCellBorders.BottomBorder.Val.Value);
                Assert.Equal(3, merged.GridSpan.Val.Value);
            }
        }
    }
}
