/*
 * Tests TestXlsx: a written workbook reopens as valid, with one sheet and its SheetData.
 * IsDocumentValid checks the package as it stands in memory, before Create.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Validation;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Dravidor.Office.Tests
{
    public class TestXlsxTests
    {
        [Fact]
        public void Create_WritesAValidWorkbookWithOneSheet()
        {
            var xlsx = new TestXlsx(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx"));
            xlsx.Create();
            using (SpreadsheetDocument workbook = SpreadsheetDocument.Open(xlsx.FilePath, false))
            {
                Assert.Empty(new OpenXmlValidator().Validate(workbook));
                Assert.Single(workbook.WorkbookPart.Workbook.Sheets.Elements<Sheet>());
                Assert.NotNull(workbook.WorkbookPart.WorksheetParts.Single().Worksheet.GetFirstChild<SheetData>());
            }
        }

        [Fact]
        public void IsDocumentValid_IsFalseOnceAnErrorIsAdded()
        {
            var xlsx = new TestXlsx(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx"));
            // The constructor has already built the package, so it can be validated before Create.
            Assert.True(xlsx.IsDocumentValid);
            // A sheet without its required name and ids.
            xlsx.Xlsx.WorkbookPart.Workbook.Sheets.Append(new Sheet());
            Assert.False(xlsx.IsDocumentValid);
            // Create is never called here, so the package is disposed directly to release the
            // file.
            xlsx.Xlsx.Dispose();
        }
    }
}
