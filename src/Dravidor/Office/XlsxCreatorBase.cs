/*
 * Sets up a minimal workbook package. The constructor creates the file at the path at once and
 * adds a workbook whose single sheet points at an empty worksheet; Save then writes the workbook
 * part.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Dravidor.Office
{
    /// <summary>
    /// Creates an Excel workbook with one empty worksheet.
    /// </summary>
    public abstract class XlsxCreatorBase : OpenXmlPackageCreatorBase
    {
        private const string ID_SHEET1 = "rIdSheet1";

        public SpreadsheetDocument Xlsx { get; protected set; }

        public XlsxCreatorBase(string path) : base(path)
        {
            Xlsx = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook);
            WorkbookPart workbookPart = Xlsx.AddWorkbookPart();
            WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>(ID_SHEET1);
            worksheetPart.Worksheet = new Worksheet(new SheetData());
            // The sheet's Id must equal the relationship id given to the worksheet part, or the
            // workbook cannot find its sheet.
            workbookPart.Workbook = new Workbook(new Sheets(new Sheet { Id = ID_SHEET1, SheetId = 1U, Name = "Sheet1" }));
        }

        protected override OpenXmlPackage Package => Xlsx;

        protected override string Title => string.Empty;

        public override void Save()
        {
            Xlsx.WorkbookPart.Workbook.Save();
        }
    }
}
