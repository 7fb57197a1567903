/*
 * Extension methods that build WordprocessingML content through the Open XML SDK: body paragraphs,
 * headings, bullets, runs, tables, rows and cells, plus namespace declarations for header, footer,
 * font and style roots. Most builders create a new element, add properties before content and then
 * append it to the parent, returning the new element so callers can adjust it further. A single
 * line of markdown-like text can be turned into a title, heading, bullet or plain paragraph by
 * testing a few fixed prefixes. Sizes and widths are converted to Word units by DocxCreatorBase
 * helpers (ToHalfPoints, ToPct, ToDxa) before they are written. Many setters append a new child on
 * each call instead of replacing an existing one, so what a paragraph, run or cell ends up with
 * depends on the order and number of calls.
 */
using System;
namespace DocumentFormat.OpenXml.Wordprocessing
{
    using DocumentFormat.OpenXml;
    using Dravidor.Office;

    public static class DocxExtensions
    {
        /// <summary>
        /// Colour value used for every border written by RemoveBorders.
        /// </summary>
        private const string AUTO = "auto";
        /// <summary>
        /// Each markdown prefix ends with a space, so "### a" does not match "## " and "## a" does
        /// not match "# "; at most one of the prefix checks can succeed for a given line.
        /// </summary>
        private const string MD_BULLET1 = "- ";
        private const string MD_HEADING1 = "## ";
        private const string MD_HEADING2 = "### ";
        private const string MD_TITLE = "# ";

        #region Body

        /// <summary>
        /// Adds an empty paragraph holding a run with an empty Text element, giving a blank line in
        /// the body.
        /// </summary>
        public static void AppendLine(this Body body)
        {
            body.Append(new Paragraph(new Run(new Text())));
        }

        public static Paragraph Append(this Body body, string text)
        {
            return body.Append(text, null);
        }

        /// <summary>
        /// A null paragraphStyleId leaves the paragraph without properties, because SetStyle adds
        /// nothing in that case. The style is set before the run is added so the paragraph
        /// properties come before the run.
        /// </summary>
        public static Paragraph Append(this Body body, string text, string paragraphStyleId)
        {
            Paragraph paragraph = new Paragraph();

            paragraph.SetStyle(paragraphStyleId);

            paragraph.AddNewRunText(text);

            body.Append(paragraph);

            return paragraph;
        }

        /// <summary>
        /// Passing a fontSizeInPoints of zero or less writes no font size, so the run keeps the
        /// size from its style.
        /// </summary>
        public static Paragraph Append(this Body body, string text, int fontSizeInPoints, string paragraphStyleId = null)
        {
            return body.Append(text, false, fontSizeInPoints, paragraphStyleId);
        }

        public static Paragraph Append(this Body body, string text, bool bold, int fontSizeInPoints, string paragraphStyleId = null)
        {
            return body.Append(text, bold, false, fontSizeInPoints, paragraphStyleId);
        }

        /// <summary>
        /// Shared by the formatting overloads above: style first, then one run carrying the bold,
        /// colour and size settings, then the paragraph is appended to the body.
        /// </summary>
        public static Paragraph Append(this Body body, string text, bool bold, bool setColourText1Lighter25Percent, int fontSizeInPoints, string paragraphStyleId = null)
        {
            Paragraph paragraph = new Paragraph();

            paragraph.SetStyle(paragraphStyleId);

            paragraph.AddNewRunText(text, bold, setColourText1Lighter25Percent, fontSizeInPoints);

            body.Append(paragraph);

            return paragraph;
        }

        /// <summary>
        /// Maps to the style id "Heading1"; AppendMarkdownHeading1 uses it for lines starting with
        /// "## ".
        /// </summary>
        public static Paragraph AppendHeading1(this Body body, string text)
        {
            return body.Append(text, "Heading1");
        }

        public static Paragraph AppendHeading2(this Body body, string text)
        {
            return body.Append(text, "Heading2");
        }

        public static Paragraph AppendTitle(this Body body, string text)
        {
            return body.Append(text, "Title");
        }

        /// <summary>
        /// Builds a top-level list item in the "ListParagraph" style. The numbering id refers to a
        /// numbering instance with id 1 that the document's numbering definitions part must hold;
        /// this method does not create it.
        /// </summary>
        public static Paragraph AppendBullet(this Body body, string text)
        {
            const int TOP_LEVEL = 0;
            const int NUMBERING_ID = 1;
            var paragraph = new Paragraph
            {
                ParagraphProperties = new ParagraphProperties()
                {
                    ParagraphStyleId = new ParagraphStyleId()
                    {
                        Val = "ListParagraph"
                    },
                    NumberingProperties = new NumberingProperties()
                    {
                        NumberingLevelReference = new NumberingLevelReference()
                        {
                            Val = TOP_LEVEL
                        },
                        NumberingId = new NumberingId()
                        {
                            Val = NUMBERING_ID
                        }
                    }
                }
            };

            // Run text follows the properties so the paragraph properties stay the first child.
            paragraph.AddNewRunText(text);

            body.Append(paragraph);

            return paragraph;
        }

        /// <summary>
        /// Works on any element, although it is meant for run properties. Both a fixed RGB value
        /// and a theme colour with tint are written on one Color element. The colour is appended as
        /// the last child, so its position among other run properties depends on when this is
        /// called.
        /// </summary>
        public static Color SetColourText1Lighter25Percent(this OpenXmlElement runProperties)
        {
            const string COLOUR_FOR_LIGHTER_25_PCT = "BF";
            const ThemeColorValues COLOUR_TEXT_1 = ThemeColorValues.Text1;

            var color = new Color()
            {
                Val = "404040",
                ThemeColor = COLOUR_TEXT_1,
                ThemeTint = COLOUR_FOR_LIGHTER_25_PCT
            };

            runProperties.Append(color);

            return color;
        }

        /// <summary>
        /// Tries the prefixes one after another and stops at the first that matches; a line
        /// matching none, including an empty string, becomes a plain paragraph with its text
        /// unchanged. A null line throws NullReferenceException from the first StartsWith call.
        /// Example: "- milk" becomes a bullet with text "milk", "## Notes" a Heading1, "#Notes" a
        /// plain paragraph because there is no space after the hash.
        /// </summary>
        public static void AppendMarkdown(this Body body, string line)
        {
            if (body.AppendMarkdownBullet1(line))
                return;

            if (body.AppendMarkdownHeading1(line))
                return;

            if (body.AppendMarkdownHeading2(line))
                return;

            if (body.AppendMarkdownTitle(line))
                return;

            body.Append(line);
        }

        /// <summary>
        /// Append markdown bullet1 line. e.g. - blah blah blah
        /// </summary>
        public static bool AppendMarkdownBullet1(this Body body, string line)
        {
            // StartsWith with a string argument compares using the current culture.
            if (!line.StartsWith(MD_BULLET1))
                return false;

            // TrimStart drops any extra spaces after the prefix, so "-    item" gives "item";
            // trailing spaces are kept.
            var text = line.Substring(MD_BULLET1.Length).TrimStart();

            body.AppendBullet(text);

            return true;
        }

        /// <summary>
        /// Append markdown heading1 line. e.g. ## blah blah blah
        /// </summary>
        public static bool AppendMarkdownHeading1(this Body body, string line)
        {
            // A "## " line maps to the Heading1 style, one level below the markdown count of
            // hashes.
            if (!line.StartsWith(MD_HEADING1))
                return false;

            var text = line.Substring(MD_HEADING1.Length).TrimStart();

            body.AppendHeading1(text);

            return true;
        }

        /// <summary>
        /// Append markdown heading2 line. e.g. ### blah blah blah
        /// </summary>
        public static bool AppendMarkdownHeading2(this Body body, string line)
        {
            // A "### " line maps to the Heading2 style.
            if (!line.StartsWith(MD_HEADING2))
                return false;

            var text = line.Substring(MD_HEADING2.Length).TrimStart();

            body.AppendHeading2(text);

            return true;
        }

        /// <summary>
        /// Append markdown title line. e.g. # blah blah blah
        /// </summary>
        public static bool AppendMarkdownTitle(this Body body, string line)
        {
            // A single "# " line maps to the Title style.
            if (!line.StartsWith(MD_TITLE))
                return false;

            var text = line.Substring(MD_TITLE.Length).TrimStart();

            body.AppendTitle(text);

            return true;
        }

        #endregion

        #region Declarations

        /// <summary>
        /// Declares the prefix-to-namespace mappings on the header root so that elements and
        /// attributes from these namespaces can be written with these prefixes. The same fifteen
        /// mappings are declared by the Footer and styles-with-effects overloads.
        /// </summary>
        public static void AddNamespaceDeclarations(this Header header)
        {
            header.AddNamespaceDeclaration("wpc", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
            header.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            header.AddNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
            header.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            header.AddNamespaceDeclaration("m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
            header.AddNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
            header.AddNamespaceDeclaration("wp14", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
            header.AddNamespaceDeclaration("wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
            header.AddNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
            header.AddNamespaceDeclaration("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            header.AddNamespaceDeclaration("w14", "http://schemas.microsoft.com/office/word/2010/wordml");
            header.AddNamespaceDeclaration("wpg", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
            header.AddNamespaceDeclaration("wpi", "http://schemas.microsoft.com/office/word/2010/wordprocessingInk");
            header.AddNamespaceDeclaration("wne", "http://schemas.microsoft.com/office/word/2006/wordml");
            header.AddNamespaceDeclaration("wps", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
        }

        /// <summary>
        /// Same fifteen mappings as the Header overload, applied to a footer root.
        /// </summary>
        public static void AddNamespaceDeclarations(this Footer footer)
        {
            footer.AddNamespaceDeclaration("wpc", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
            footer.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            footer.AddNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
            footer.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            footer.AddNamespaceDeclaration("m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
            footer.AddNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
            footer.AddNamespaceDeclaration("wp14", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
            footer.AddNamespaceDeclaration("wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
            footer.AddNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
            footer.AddNamespaceDeclaration("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            footer.AddNamespaceDeclaration("w14", "http://schemas.microsoft.com/office/word/2010/wordml");
            footer.AddNamespaceDeclaration("wpg", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
            footer.AddNamespaceDeclaration("wpi", "http://schemas.microsoft.com/office/word/2010/wordprocessingInk");
            footer.AddNamespaceDeclaration("wne", "http://schemas.microsoft.com/office/word/2006/wordml");
            footer.AddNamespaceDeclaration("wps", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
        }

        /// <summary>
        /// Fonts roots get only four mappings: markup compatibility, relationships, main
        /// WordprocessingML and the w14 namespace.
        /// </summary>
        public static void AddNamespaceDeclarations(this Fonts fonts)
        {
            fonts.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            fonts.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            fonts.AddNamespaceDeclaration("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            fonts.AddNamespaceDeclaration("w14", "http://schemas.microsoft.com/office/word/2010/wordml");
        }

        /// <summary>
        /// Same four mappings as the Fonts overload, for the style definitions part's root.
        /// </summary>
        public static void AddNamespaceDeclarationsStyleDefinitionsPart(this Styles styles)
        {
            styles.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            styles.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            styles.AddNamespaceDeclaration("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            styles.AddNamespaceDeclaration("w14", "http://schemas.microsoft.com/office/word/2010/wordml");
        }

        /// <summary>
        /// Styles-with-effects roots get the full set of fifteen mappings used for headers and
        /// footers.
        /// </summary>
        public static void AddNamespaceDeclarationsStylesWithEffectsPart(this Styles styles)
        {
            styles.AddNamespaceDeclaration("wpc", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
            styles.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            styles.AddNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
            styles.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            styles.AddNamespaceDeclaration("m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
            styles.AddNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
            styles.AddNamespaceDeclaration("wp14", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
            styles.AddNamespaceDeclaration("wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
            styles.AddNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
            styles.AddNamespaceDeclaration("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            styles.AddNamespaceDeclaration("w14", "http://schemas.microsoft.com/office/word/2010/wordml");
            styles.AddNamespaceDeclaration("wpg", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
            styles.AddNamespaceDeclaration("wpi", "http://schemas.microsoft.com/office/word/2010/wordprocessingInk");
            styles.AddNamespaceDeclaration("wne", "http://schemas.microsoft.com/office/word/2006/wordml");
            styles.AddNamespaceDeclaration("wps", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
        }

        #endregion

        #region Paragraph

        /// <summary>
        /// These helpers only choose a style id; the work is done by SetStyle.
        /// </summary>
        public static ParagraphProperties SetStyleHeader(this Paragraph paragraph)
        {
            return paragraph.SetStyle("Header");
        }

        public static ParagraphProperties SetStyleFooter(this Paragraph paragraph)
        {
            return paragraph.SetStyle("Footer");
        }

        public static ParagraphProperties SetStyleHeading2(this Paragraph paragraph)
        {
            return paragraph.SetStyle("Heading2");
        }

        public static ParagraphProperties SetStyleNoSpacing(this Paragraph paragraph)
        {
            return paragraph.SetStyle("NoSpacing");
        }

        public static ParagraphProperties SetStyleTitle(this Paragraph paragraph)
        {
            return paragraph.SetStyle("Title");
        }

        /// <summary>
        /// A null styleId returns null and adds nothing, which callers use to mean "no style".
        /// Because a new ParagraphProperties is appended each time, call it once per paragraph and
        /// before adding runs so the properties stay the paragraph's first child.
        /// </summary>
        public static ParagraphProperties SetStyle(this Paragraph paragraph, string styleId)
        {
            if (styleId == null)
                return null;

            var properties = new ParagraphProperties(new ParagraphStyleId() { Val = styleId });
            paragraph.Append(properties);            

            return properties;
        }

        #endregion

        #region Paragraph.Run

        /// <summary>
        /// The short overloads pass false for bold and colour and zero for size; zero means no font
        /// size is written.
        /// </summary>
        public static Run AddNewRunText(this Paragraph paragraph, string text)
        {
            return paragraph.AddNewRunText(text, false, false, 0);
        }

        public static Run AddNewRunText(this Paragraph paragraph, string text, bool bold)
        {
            return paragraph.AddNewRunText(text, bold, false, 0);
        }

        public static Run AddNewRunText(this Paragraph paragraph, string text, int fontSizeInPoints)
        {
            return paragraph.AddNewRunText(text, false, false, fontSizeInPoints);
        }

        public static Run AddNewRunText(this Paragraph paragraph, string text, bool bold, int fontSizeInPoints)
        {
            return paragraph.AddNewRunText(text, bold, false, fontSizeInPoints);
        }

        public static Run AddNewRunText(this Paragraph paragraph, string text, bool bold, bool setColourText1Lighter25Percent)
        {
            return paragraph.AddNewRunText(text, bold, setColourText1Lighter25Percent, 0);
        }

        /// <summary>
        /// Properties are set on the run before its text is added so that the run properties come
        /// first in the run; the run is attached to the paragraph only when complete.
        /// </summary>
        public static Run AddNewRunText(this Paragraph paragraph, string text, bool bold, bool setColourText1Lighter25Percent, int fontSizeInPoints)
        {
            var run = new Run();

            run.SetProperties(bold, setColourText1Lighter25Percent, fontSizeInPoints);

            run.Append(text);

            paragraph.Append(run);

            return run;
        }

        /// <summary>
        /// Returns null and adds nothing when there is nothing to set, so a plain run has no run
        /// properties element. Settings are added in a fixed order: bold, then colour, then size.
        /// </summary>
        public static RunProperties SetProperties(this Run run, bool bold, bool setColourText1Lighter25Percent, int fontSizeInPoints)
        {
            if (fontSizeInPoints <= 0
                && !bold
                && !setColourText1Lighter25Percent)
                return null;

            var properties = new RunProperties();

            if (bold)
            {
                // Bold is set for both normal and complex-script text so the run appears bold in
                // either script.
                properties.Append(new Bold());
                properties.Append(new BoldComplexScript());
            }

            if (setColourText1Lighter25Percent)
                properties.SetColourText1Lighter25Percent();

            if (fontSizeInPoints > 0)
            {
                // Points are converted to the half-point value that Word stores; the same value
                // goes to FontSize and FontSizeComplexScript.
                var halfPoints = DocxCreatorBase.ToHalfPoints(fontSizeInPoints);

                properties.Append(
                    new FontSize() { Val = halfPoints },
                    new FontSizeComplexScript() { Val = halfPoints });
            }

            run.Append(properties);

            return properties;
        }

        /// <summary>
        /// Always creates and appends a new RunProperties, even if the run already has one, so call
        /// it before any text is added.
        /// </summary>
        public static RunProperties SetColourText1Lighter25Percent(this Run run)
        {
            RunProperties properties = new RunProperties();
            properties.SetColourText1Lighter25Percent();
            run.Append(properties);

            return properties;
        }

        #endregion

        #region Paragraph.Run.Text

        public static void AppendBreak(this Run run)
        {
            run.Append(new Break());
        }

        /// <summary>
        /// Null gives one empty Text element. Otherwise the text is split only on
        /// Environment.NewLine; each piece becomes a Text element and a Break is placed between
        /// pieces, not before the first. Example: "a" + NewLine + "b" gives Text "a", Break, Text
        /// "b"; an empty string gives one empty Text. Other line endings not equal to
        /// Environment.NewLine stay inside the text.
        /// </summary>
        public static void Append(this Run run, string text)
        {
            if (text == null)
            {
                run.Append(new Text());
            }
            else
            {
                var lines = text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                bool isFirst = true;
                foreach (string line in lines)
                {
                    if (isFirst)
                        isFirst = false;
                    else
                        run.AppendBreak();

                    // Preserve keeps leading and trailing spaces in each piece, which Word would
                    // otherwise collapse.
                    run.Append(new Text(line) { Space = SpaceProcessingModeValues.Preserve });
                }
            }
        }

        #endregion

        #region Table

        /// <summary>
        /// Defaults: "LightShading" style, 100 percent width, autofit layout.
        /// </summary>
        public static TableProperties SetDefaultProperties(this Table table)
        {
            return table.SetDefaultProperties(true);
        }

        public static TableProperties SetDefaultProperties(this Table table, bool setStyleLightShading)
        {
            // Passing false leaves out the table style element but keeps width and layout.
            return table.SetProperties(setStyleLightShading ? "LightShading" : null, 100, TableLayoutValues.Autofit);
        }

        public static TableProperties SetProperties(this Table table, int widthPercent, TableLayoutValues layoutType)
        {
            return table.SetProperties(null, DocxCreatorBase.ToPct(widthPercent), TableWidthUnitValues.Pct, layoutType);
        }

        public static TableProperties SetProperties(this Table table, string styleId, int widthPercent, TableLayoutValues layoutType)
        {
            return table.SetProperties(styleId, DocxCreatorBase.ToPct(widthPercent), TableWidthUnitValues.Pct, layoutType);
        }

        /// <summary>
        /// Each call appends a new TableProperties to the table, and GetProperties later returns
        /// only the first one, so call this once. The properties come first in the table only if no
        /// rows have been added yet.
        /// </summary>
        public static TableProperties SetProperties(this Table table, string styleId, string width, TableWidthUnitValues widthType, TableLayoutValues layoutType)
        {
            var properties = new TableProperties();

            // A null styleId writes no TableStyle element; width and layout are always written.
            if (styleId != null)
                properties.Append(new TableStyle() { Val = styleId });

            properties.Append(new TableWidth() { Width = width, Type = widthType });

            properties.Append(new TableLayout() { Type = layoutType });

            table.Append(properties);
            
            return properties;
        }

        /// <summary>
        /// Returns the first TableProperties, or appends a new empty one when there is none.
        /// </summary>
        public static TableProperties GetProperties(this Table table)
        {
            TableProperties properties = table.GetFirstChild<TableProperties>();

            if (properties == null)
            {
                properties = new TableProperties();
                table.Append(properties);
            }

            return properties;
        }

        /// <summary>
        /// Every edge and inner border of the table is set to none with zero size and spacing,
        /// whether or not borders existed before. Existing border children are removed first so the
        /// table ends up with exactly these six.
        /// </summary>
        public static void RemoveBorders(this Table table)
        {
            var properties = table.GetProperties();

            TableBorders borders = properties.GetFirstChild<TableBorders>();

            if (borders == null)
            {
                borders = new TableBorders();
                // A new border set is assigned through the typed TableBorders property rather than
                // appended to the properties.
                properties.TableBorders = borders;
            }
            else
                borders.RemoveAllChildren();

            borders.Append(new TopBorder { Val = BorderValues.None, Color = AUTO, Size = 0, Space = 0 });
            borders.Append(new LeftBorder { Val = BorderValues.None, Color = AUTO, Size = 0, Space = 0 });
            borders.Append(new BottomBorder { Val = BorderValues.None, Color = AUTO, Size = 0, Space = 0 });
            borders.Append(new RightBorder { Val = BorderValues.None, Color = AUTO, Size = 0, Space = 0 });
            borders.Append(new InsideHorizontalBorder { Val = BorderValues.None, Color = AUTO, Size = 0, Space = 0 });
            borders.Append(new InsideVerticalBorder { Val = BorderValues.None, Color = AUTO, Size = 0, Space = 0 });
        }

        /// <summary>
        /// Returns the existing TableLook or appends a new one to the table properties, creating
        /// those properties too if needed.
        /// </summary>
        public static TableLook GetTableLook(this Table table)
        {
            TableProperties properties = table.GetProperties();

            TableLook tableLook = properties.GetFirstChild<TableLook>();
            if (tableLook == null)
            {
                tableLook = new TableLook();

                properties.Append(tableLook);
            }

            return tableLook;
        }

        /// <summary>
        /// The defaults turn on first-row and first-column formatting and horizontal banding, with
        /// last row, last column and vertical banding off.
        /// </summary>
        public static void SetTableLook(this Table table, bool firstRow = true, bool lastRow = false, bool firstColumn = true, bool lastColumn = false, bool horizontalBand = true, bool verticalBand = false)
        {
            var tableLook = table.GetTableLook();

            tableLook.FirstRow = firstRow;
            tableLook.LastRow = lastRow;
            tableLook.FirstColumn = firstColumn;
            tableLook.LastColumn = lastColumn;
            // TableLook stores banding as "no band" flags, so the wanted values are negated:
            // horizontalBand true writes NoHorizontalBand false.
            tableLook.NoHorizontalBand = !horizontalBand;
            tableLook.NoVerticalBand = !verticalBand;
        }

        #endregion

        #region Table.Row

        public static TableRow AddNewRow(this Table table)
        {
            TableRow row = new TableRow();

            table.Append(row);

            return row;
        }

        /// <summary>
        /// Adds a row of numberOfEmptyCells left-justified cells, each holding a paragraph with one
        /// empty Text; zero or a negative count leaves the row without cells.
        /// </summary>
        public static TableRow AddNewRow(this Table table, int numberOfEmptyCells, bool removeBottomBorder = false)
        {
            TableRow row = table.AddNewRow();

            for (int i = 0; i < numberOfEmptyCells; i++)
            {
                TableCell cell = row.AddNewCell(null, JustificationValues.Left);
                
                if (removeBottomBorder)
                    cell.RemoveBottomBorder();
            }

            return row;
        }

        /// <summary>
        /// Routes through the int/string overload with a width of zero, so no cell width is
        /// written; the chain ends in the full overload with percentage units.
        /// </summary>
        public static TableCell AddNewCell(this TableRow row, string text, JustificationValues justification = JustificationValues.Left)
        {
            return row.AddNewCell(text, 0, null, justification);
        }

        public static TableCell AddNewCell(this TableRow row, string text, bool bold, JustificationValues justification = JustificationValues.Left)
        {
            return row.AddNewCell(text, bold, false, 0, null, justification);
        }

        /// <summary>
        /// Routes to the overload with width zero, so only the font size is applied.
        /// </summary>
        public static TableCell AddNewCell(this TableRow row, string text, int fontSizeInPoints, JustificationValues justification = JustificationValues.Left)
        {
            return row.AddNewCell(text, fontSizeInPoints, 0, justification);
        }

        public static TableCell AddNewCell(this TableRow row, string text, int fontSizeInPoints, int widthPercent, JustificationValues justification = JustificationValues.Left)
        {
            return row.AddNewCell(text, false, false, fontSizeInPoints, widthPercent, TableWidthUnitValues.Pct, null, justification);
        }

        public static TableCell AddNewCell(this TableRow row, string text, int fontSizeInPoints, int width, TableWidthUnitValues widthUnit, JustificationValues justification = JustificationValues.Left)
        {
            return row.AddNewCell(text, false, false, fontSizeInPoints, width, widthUnit, null, justification);
        }

        /// <summary>
        /// Width here is a percentage; bold and colour are off and font size is zero.
        /// </summary>
        public static TableCell AddNewCell(this TableRow row, string text, int widthPercent, string paragraphStyleId, JustificationValues justification = JustificationValues.Left)
        {
            return row.AddNewCell(text, false, false, widthPercent, paragraphStyleId, justification);
        }

        public static TableCell AddNewCell(this TableRow row, string text, bool bold, bool setColourText1Lighter25Percent, int widthPercent, string paragraphStyleId, JustificationValues justification = JustificationValues.Left)
        {
            return row.AddNewCell(text, bold, setColourText1Lighter25Percent, 0, widthPercent, paragraphStyleId, justification);
        }

        public static TableCell AddNewCell(this TableRow row, string text, bool bold, bool setColourText1Lighter25Percent, int fontSizeInPoints, int widthPercent, string paragraphStyleId, JustificationValues justification = JustificationValues.Left)
        {
            return row.AddNewCell(text, bold, setColourText1Lighter25Percent, fontSizeInPoints, widthPercent, TableWidthUnitValues.Pct, paragraphStyleId, justification);
        }

        /// <summary>
        /// With width zero or less no TableCellProperties is written. Dxa widths are converted by
        /// ToDxa and written as a number; any other unit goes through ToPct. The cell properties
        /// are added before the paragraph so they stay first in the cell.
        /// </summary>
        public static TableCell AddNewCell(this TableRow row, string text, bool bold, bool setColourText1Lighter25Percent, int fontSizeInPoints, int width, TableWidthUnitValues widthUnit, string paragraphStyleId, JustificationValues justification = JustificationValues.Left)
        {
            TableCell cell = new TableCell();

            if (width > 0)
            {
                string widthString;
                if (widthUnit == TableWidthUnitValues.Dxa)
                    widthString = DocxCreatorBase.ToDxa(width).ToString();
                else
                    widthString = DocxCreatorBase.ToPct(width);

                var tableCellWidth = new TableCellWidth() { Width = widthString, Type = widthUnit };

                cell.Append(new TableCellProperties(tableCellWidth));
            }

            Paragraph paragraph = new Paragraph();
            var paragraphProperties = paragraph.SetStyle(paragraphStyleId);
            // Left is treated as the default and writes no Justification; any other value adds
            // one, creating paragraph properties when SetStyle returned null because no style was
            // given. Example: style null and Center gives a ParagraphProperties holding only
            // Justification.
            if (justification != JustificationValues.Left)
            {
                if (paragraphProperties == null)
                {
                    paragraphProperties = new ParagraphProperties();
                    paragraph.Append(paragraphProperties);
                }

                paragraphProperties.Append(new Justification() { Val = justification });
            }

            // Added after the properties so the paragraph properties stay ahead of the run.
            paragraph.AddNewRunText(text, bold, setColourText1Lighter25Percent, fontSizeInPoints);

            cell.Append(paragraph);
            row.Append(cell);

            return cell;
        }

        public static TableCell AddNewCell(this TableRow row, Paragraph paragraph, int widthPercent = 0)
        {
            return row.AddNewCell(paragraph, widthPercent, TableWidthUnitValues.Pct);
        }

        /// <summary>
        /// The caller's paragraph is placed in the cell as given; only the optional width is added,
        /// using the same rules as the text overload.
        /// </summary>
        public static TableCell AddNewCell(this TableRow row, Paragraph paragraph, int width, TableWidthUnitValues widthUnit)
        {
            TableCell cell = new TableCell();

            if (width > 0)
            {
                string widthString;
                if (widthUnit == TableWidthUnitValues.Dxa)
                    widthString = DocxCreatorBase.ToDxa(width).ToString();
                else
                    widthString = DocxCreatorBase.ToPct(width);

                var tableCellWidth = new TableCellWidth() { Width = widthString, Type = widthUnit };

                cell.Append(new TableCellProperties(tableCellWidth));
            }

            cell.Append(paragraph);
            row.Append(cell);

            return cell;
        }
        
        /// <summary>
        /// Cells built here use the "NoSpacing" paragraph style and a percentage width; zero width
        /// writes no width.
        /// </summary>
        public static TableCell AddNewCellNoSpacing(this TableRow row, string text, int widthPercent)
        {
            return row.AddNewCellNoSpacing(text, false, false, widthPercent);
        }

        public static TableCell AddNewCellNoSpacing(this TableRow row, string text, bool bold, bool setColourText1Lighter25Percent, int widthPercent)
        {
            return AddNewCell(row, text, bold, setColourText1Lighter25Percent, widthPercent, "NoSpacing", JustificationValues.Left);
        }

        #endregion

        #region Table.Row.Cell

        /// <summary>
        /// Reuses or creates the cell's border set; the cell properties are created first if
        /// needed.
        /// </summary>
        public static TableCellBorders GetBorders(this TableCell cell)
        {
            TableCellProperties properties = cell.GetProperties();

            TableCellBorders borders = properties.GetFirstChild<TableCellBorders>();

            if (borders == null)
            {
                borders = new TableCellBorders();
                properties.Append(borders);
            }

            return borders;
        }

        /// <summary>
        /// Appends a new Nil top border each time; calling twice leaves two TopBorder elements in
        /// the cell's borders.
        /// </summary>
        public static void RemoveTopBorder(this TableCell cell)
        {
            TableCellBorders borders = cell.GetBorders();

            var topBorder = new TopBorder() { Val = BorderValues.Nil };
            borders.Append(topBorder);
        }

        /// <summary>
        /// Used by AddNewRow when removeBottomBorder is true; appends a Nil bottom border to the
        /// cell's borders.
        /// </summary>
        public static void RemoveBottomBorder(this TableCell cell)
        {
            TableCellBorders borders = cell.GetBorders();

            var bottomBorder = new BottomBorder() { Val = BorderValues.Nil };
            borders.Append(bottomBorder);
        }

        public static void AddSingleTopAndDoubleBottomBorder(this TableCell cell)
        {
            TableCellBorders borders = cell.GetBorders();
            
            // Border sizes are in eighths of a point, so 8 gives a one-point single top line and 4
            // a half-point double bottom line.
            var topBorder = new TopBorder() { Val = BorderValues.Single, Color = "000000", ThemeColor = ThemeColorValues.Text1, Size = 8, Space = 0, };
            var bottomBorder = new BottomBorder() { Val = BorderValues.Double, Color = "000000", ThemeColor = ThemeColorValues.Text1, Size = 4, Space = 0, };
            borders.Append(topBorder);
            borders.Append(bottomBorder);
        }

        /// <summary>
        /// New cell properties are prepended rather than appended so they stay the cell's first
        /// child even when the cell already holds paragraphs.
        /// </summary>
        public static TableCellProperties GetProperties(this TableCell cell)
        {
            TableCellProperties properties = cell.GetFirstChild<TableCellProperties>();

            if (properties == null)
            {
                properties = new TableCellProperties();

                cell.PrependChild(properties);
            }

            return properties;
        }

        /// <summary>
        /// Row properties are prepended so they stay ahead of the row's cells. Each call appends
        /// another TableRowHeight rather than changing an existing one.
        /// </summary>
        public static void SetRowHeight(this TableRow row, int mm)
        {
            TableRowProperties properties = row.GetFirstChild<TableRowProperties>();

            if (properties == null)
            {
                properties = new TableRowProperties();
                row.PrependChild(properties);
            }

            // Millimetres are converted by ToDxa; the cast to uint assumes the result is not
            // negative.
            uint height = (uint)DocxCreatorBase.ToDxa(mm);
            var rowHeight = new TableRowHeight() { Val = height };
            properties.Append(rowHeight);
        }

        public static void CentreVertically(this TableCell cell)
        {
            cell.SetVerticalAlignment(TableVerticalAlignmentValues.Center);
        }

        /// <summary>
        /// Appends a new vertical-alignment element each time it is called, without checking for
        /// one already present.
        /// </summary>
        public static void SetVerticalAlignment(this TableCell cell, TableVerticalAlignmentValues verticalAlignment)
        {
            TableCellProperties properties = cell.GetProperties();
            TableCellVerticalAlignment tableVerticalAlignment = new TableCellVerticalAlignment() { Val = verticalAlignment };
            properties.Append(tableVerticalAlignment);
        }

        /// <summary>
        /// Replaces any width with an empty TableCellWidth and sets the grid span, so this cell
        /// covers numberOfCellsToMerge grid columns. Only this cell changes; no other cell in the
        /// row is removed.
        /// </summary>
        public static void MergeCells(this TableCell cell, int numberOfCellsToMerge)
        {
            TableCellProperties properties = cell.GetProperties();
            properties.TableCellWidth = new TableCellWidth();
            GridSpan gridSpan = new GridSpan() { Val = numberOfCellsToMerge };
            properties.GridSpan = gridSpan;
        }

        #endregion
    }
}
