/*
 * Builds a Word .docx package on disk: the constructor creates the file and wires the main part,
 * document and body together, and Create then fills in fonts, settings, A4 section properties,
 * logo, styles, numbering and theme before handing off to the base class. Subclasses supply the
 * project and client names and can override header, footer, orientation, font sizes and the first
 * column width. AddProjectTable renders those names and a date as a two-column table appended to
 * the shared Body, so it must run after construction. Static helpers convert millimetres,
 * percentages, points and shading values into the units Open XML attributes expect.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Dravidor.Business;
using System;
using System.IO;
using System.Linq;

namespace Dravidor.Office
{
    public abstract partial class DocxCreatorBase : OpenXmlPackageCreatorBase
    {
        public const string FOOTER = "Footer";
        public const string HEADER = "Header";
        public const string HEADING1 = "Heading1";
        public const string HEADING1_CHAR = "Heading1Char";
        public const string HEADING2 = "Heading2";
        public const string HEADING2_CHAR = "Heading2Char";
        public const string LIGHT_SHADING = "LightShading";
        public const string NORMAL = "Normal";
        public const string NO_SPACING = "NoSpacing";
        public const string TITLE = "Title";
        public const string TITLE_CHAR = "TitleChar";
        protected const string AUTO = "auto";
        protected const string ID_FOOTER = "rIdFooter";
        protected const string ID_HEADER = "rIdHeader";
        protected const string ID_IMAGE = "rIdImage";
        /// <summary>
        /// A4 size in twentieths of a point, matching ToDxa: 210 mm gives 11906 and 297 mm gives
        /// 16838.
        /// </summary>
        private const uint A4_WIDTH = 11906U;
        private const uint A4_HEIGHT = 16838U;

        /// <summary>
        /// Millimetres to twentieths of a point, rounded up: 210 → 210*1440/25.4 ≈ 11905.5 → 11906.
        /// </summary>
        public static int ToDxa(int mm) => (int)Math.Ceiling(mm * 72 * 20 / 25.4);
        /// <summary>
        /// Table widths are in fiftieths of a percent, so 16 becomes "800".
        /// </summary>
        public static string ToPct(int percent) => (percent * 50).ToString();
        /// <summary>
        /// Font sizes are in half-points, so 8 becomes "16".
        /// </summary>
        public static string ToHalfPoints(int points) => (points * 2).ToString();
        /// <summary>
        /// Hex of 255 minus the input, without padding: 55 gives "C8", while 250 gives "5".
        /// </summary>
        public static string ToTint(int value0To255) => (255 - value0To255).ToString("X");

        public WordprocessingDocument Docx { get; protected set; }
        public MainDocumentPart MainDocumentPart { get; protected set; }
        public Document Document { get; protected set; }
        public Body Body { get; protected set; }

        public DocxCreatorBase(string path) : base(path)
        {
            // The comparison is lower-cased, so "report.DOCX" keeps its name while "report.pdf"
            // becomes "report.docx".
            string extension = Path.GetExtension(path).ToLower();
            if (extension != ".docx")
                path = Path.ChangeExtension(path, ".docx");
            FilePath = path;
            // The package file is created here, at construction, not in Create.
            Docx = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document);
            MainDocumentPart = Docx.AddMainDocumentPart();
            Document = new Document();
            Body = new Body();
            MainDocumentPart.Document = Document;
            Document.Append(Body);
        }

        protected override OpenXmlPackage Package => Docx;

        public override void Create()
        {
            AddFonts();
            AddDocumentSettings();
            AddSectionPropertiesA4(HasHeader, HasFooter, PageOrientation);
            AddCompanyLogo();
            AddStyles();
            AddNumberingDefinitions();
            // The theme part is registered under the base class's ID_THEME relationship id before
            // the base Create runs.
            ThemePart themePart = MainDocumentPart.AddNewPart<ThemePart>(ID_THEME);
            AddThemePart(themePart);
            base.Create();
        }

        public override void Save()
        {
            // Only the main document part is saved here.
            Document.Save();
        }

        protected override string Title => string.Empty;
        protected virtual bool HasHeader => true;
        protected virtual bool HasFooter => true;
        protected virtual PageOrientationValues PageOrientation => PageOrientationValues.Landscape;
        protected virtual int HeaderFontSizeInPoints => 8;
        protected virtual int FooterFontSizeInPoints => 8;
        protected virtual int Column0PercentWidth => 16;
        /// <summary>
        /// Derived so the two columns always total 100: the default 16 leaves 84.
        /// </summary>
        protected int Column1PercentWidth => 100 - Column0PercentWidth;

        protected abstract string GetProjectName();
        protected abstract string GetClientName();

        protected Table AddProjectTable(DateTime date)
        {
            Table table = new Table();
            table.SetDefaultProperties(false);
            TableGrid tableGrid = new TableGrid();
            table.Append(tableGrid);
            string projectName = GetProjectName();
            // The project and client rows are each skipped when their name is null or empty; the
            // date row is always written.
            if (!string.IsNullOrEmpty(projectName))
            {
                TableRow rowProject = table.AddNewRow();
                rowProject.AddNewCellNoSpacing(StringsBiz.Project, false, true, Column0PercentWidth);
                rowProject.AddNewCellNoSpacing(projectName, true, false, Column1PercentWidth);
            }
            string clientName = GetClientName();
            if (!string.IsNullOrEmpty(clientName))
            {
                TableRow rowClient = table.AddNewRow();
                rowClient.AddNewCellNoSpacing(StringsBiz.Client, false, true, Column0PercentWidth);
                rowClient.AddNewCellNoSpacing(clientName, Column1PercentWidth);
            }
            TableRow rowDate = table.AddNewRow();
            rowDate.AddNewCellNoSpacing(StringsBiz.Date, false, true, Column0PercentWidth);
            // The "f" format gives the full date with a short time in the current culture.
            rowDate.AddNewCellNoSpacing(date.ToString("f"), Column1PercentWidth);
            // The table is added to the shared Body at its current end, followed by AppendLine.
            Body.Append(table);
            Body.AppendLine();
            return table;
        }

        private void AddFonts()
        {
            // Registers a font table with a single Calibri entry under the fixed relationship id
            // "rIdFontTable".
            FontTablePart tablePart = MainDocumentPart.AddNewPart<FontTablePart>("rIdFontTable");
            Fonts fonts = new Fonts()
            {
                MCAttributes = new MarkupCompatibilityAttributes() { Ignorable = "w14" }
            };
            fonts.AddNamespaceDeclarations();
            Font font = new Font { Name = "Calibri" };
            FontSignature fontSignature = new FontSignature
            {
                UnicodeSignature0 = "E10002FF",
                UnicodeSignature1 = "4000ACFF",
                UnicodeSignature2 = "00000009",
                UnicodeSignature3 = "00000000",
                CodePageSignature0 = "0000019F",
                CodePageSignature1 = "00000000"
            };
            font.Append(
                new Panose1Number { Val = "020F0502020204030204" },
                new FontCharSet { Val = "00" },
                new FontFamily { Val = FontFamilyValues.Swiss },
                new Pitch { Val = FontPitchValues.Variable },
                fontSignature);
            fonts.Append(font);
            tablePart.Fonts = fonts;
        }
    }
}
