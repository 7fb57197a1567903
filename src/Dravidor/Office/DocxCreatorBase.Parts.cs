/*
 * Builds the fixed parts of the Word package: empty settings, one style sheet written into both
 * the styles part and the styles-with-effects part, a one-level bullet numbering, and the body's
 * closing A4 section properties with optional header and footer parts. The part-adding methods
 * create each part on MainDocumentPart under a fixed relationship id. References elsewhere in the
 * document, such as the section's header and footer references and the logo's image id, resolve
 * through those ids. Styles come from a few builders, led by NewStyle, that keep the schema's
 * child order and pair each heading, title, header and footer paragraph style with its linked
 * character style through matching style ids.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Dravidor.Office
{
    /// <summary>
    /// Creates a Word document.
    /// </summary>
    public abstract partial class DocxCreatorBase : OpenXmlPackageCreatorBase
    {
        private void AddDocumentSettings()
        {
            // The settings part gets an empty Settings root, so every document setting is left at
            // the reader's default.
            DocumentSettingsPart settingsPart = MainDocumentPart.AddNewPart<DocumentSettingsPart>("rIdSettings");
            settingsPart.Settings = new Settings();
        }

        /// <summary>
        /// Appends the body's section properties: an A4 page, turned for landscape, with its
        /// margins, and the header and footer parts when they are asked for.
        /// </summary>
        protected void AddSectionPropertiesA4(bool hasHeader, bool hasFooter, PageOrientationValues orientation)
        {
            SectionProperties sectionProperties = new SectionProperties();
            // Header and footer references come before the page size and margins, as the schema
            // orders sectPr children; each reference's Id is the relationship id its part was just
            // added under, which is how the section finds that part.
            if (hasHeader)
            {
                AddHeader();
                sectionProperties.Append(new HeaderReference { Type = HeaderFooterValues.Default, Id = ID_HEADER });
            }
            if (hasFooter)
            {
                AddFooter();
                sectionProperties.Append(new FooterReference { Type = HeaderFooterValues.Default, Id = ID_FOOTER });
            }
            // For landscape the A4 width and height constants trade places and Orient records the
            // turn; readers lay the page out from the width and height, so the swap is what
            // actually turns it.
            bool isLandscape = orientation == PageOrientationValues.Landscape;
            sectionProperties.Append(new PageSize
            {
                Width = isLandscape ? A4_HEIGHT : A4_WIDTH,
                Height = isLandscape ? A4_WIDTH : A4_HEIGHT,
                Orient = orientation
            });
            // In the SDK PageMargin's Top and Bottom are signed while Right, Left, Header and
            // Footer are unsigned, hence the casts on only those; Header and Footer set the
            // distance from the page edge to the header and footer text.
            int margin = ToDxa(20);
            sectionProperties.Append(new PageMargin
            {
                Top = margin,
                Right = (uint)margin,
                Bottom = margin,
                Left = (uint)margin,
                Header = (uint)ToDxa(10),
                Footer = (uint)ToDxa(10),
                Gutter = 0U
            });
            // The schema places a body's sectPr after its paragraphs and tables, so anything
            // appended to Body after this call would follow the section properties.
            Body.Append(sectionProperties);
        }

        /// <summary>
        /// The header shows the company logo, when AddCompanyLogo adds one under ID_IMAGE, then the
        /// Title.
        /// </summary>
        private void AddHeader()
        {
            // Added under ID_HEADER, the id AddSectionPropertiesA4 puts in its HeaderReference;
            // the logo's image relationship is looked up among this part's relationships, since a
            // blip's embed id resolves against the part that holds the drawing.
            HeaderPart headerPart = MainDocumentPart.AddNewPart<HeaderPart>(ID_HEADER);
            Header header = new Header();
            header.AddNamespaceDeclarations();
            Paragraph paragraph = new Paragraph();
            paragraph.SetStyleHeader();
            var logoSize = GetCompanyLogoSize();
            // With no logo size the header holds only the title; otherwise the logo run comes
            // first in the same paragraph, before the title text.
            if (logoSize != null)
                paragraph.Append(new Run(GenerateLogoDrawing(logoSize.Value.Width, logoSize.Value.Height)));
            paragraph.AddNewRunText(Title, HeaderFontSizeInPoints);
            header.Append(paragraph);
            headerPart.Header = header;
        }

        private void AddFooter()
        {
            // Added under ID_FOOTER, the id AddSectionPropertiesA4 puts in its FooterReference.
            FooterPart footerPart = MainDocumentPart.AddNewPart<FooterPart>(ID_FOOTER);
            Footer footer = new Footer();
            footer.AddNamespaceDeclarations();
            Paragraph paragraph = new Paragraph();
            paragraph.SetStyleFooter();
            // The page number field; "1" is shown until the reader updates it.
            Run run = new Run();
            run.SetProperties(false, false, FooterFontSizeInPoints);
            run.Append("1");
            // SimpleField wraps the cached run; a reader that updates fields replaces that run's
            // text with each page's own number.
            paragraph.Append(new SimpleField(run) { Instruction = " PAGE " });
            footer.Append(paragraph);
            footerPart.Footer = footer;
        }

        /// <summary>
        /// An inline picture of the image under ID_IMAGE, at its own size in pixels (9525 EMU
        /// each).
        /// </summary>
        private static Drawing GenerateLogoDrawing(int widthInPixels, int heightInPixels)
        {
            const long EMU_PER_PIXEL = 9525L;
            // 9525 EMU is one pixel at 96 per inch (914400 EMU per inch / 96); a 200 x 60 pixel
            // logo gives cx 1905000 and cy 571500. The int is widened to long before the multiply,
            // so large sizes don't overflow.
            long cx = widthInPixels * EMU_PER_PIXEL;
            long cy = heightInPixels * EMU_PER_PIXEL;
            // The picture sits at offset zero with the same extents as the inline; Stretch with a
            // FillRectangle scales the image to fill exactly those extents.
            var picture = new PIC.Picture(
                new PIC.NonVisualPictureProperties(
                    new PIC.NonVisualDrawingProperties { Id = 0U, Name = "Logo" },
                    new PIC.NonVisualPictureDrawingProperties()),
                new PIC.BlipFill(new A.Blip { Embed = ID_IMAGE }, new A.Stretch(new A.FillRectangle())),
                new PIC.ShapeProperties(
                    new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }),
                    new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle }));
            // The inline's Extent is the room the picture takes in the line and matches the
            // picture's own size; zero effect extents and distances leave no extra space around
            // it, and NoChangeAspect asks editors to keep its ratio on resize.
            var inline = new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L },
                new DW.DocProperties { Id = 1U, Name = "Logo" },
                new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
                new A.Graphic(new A.GraphicData(picture) { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
            { DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U };
            return new Drawing(inline);
        }

        private void AddStyles()
        {
            // The same style set goes into both parts, each created under its own fixed
            // relationship id.
            GenerateStyleDefinitionsPartContent(MainDocumentPart.AddNewPart<StyleDefinitionsPart>("rIdStyles"));
            GenerateStylesWithEffectsPartContent(MainDocumentPart.AddNewPart<StylesWithEffectsPart>("rIdStylesWithEffects"));
        }

        /// <summary>
        /// Numbering id 1 is the bullet list at level 0 that AppendBullet refers to.
        /// </summary>
        private void AddNumberingDefinitions()
        {
            NumberingDefinitionsPart numberingPart = MainDocumentPart.AddNewPart<NumberingDefinitionsPart>("rIdNumbering");
            // The level indents the text 720 twips (half an inch) and hangs the bullet 360 twips
            // back, a quarter inch from the margin; the start value matters only to numbered
            // formats.
            Level level = new Level(
                new StartNumberingValue { Val = 1 },
                new NumberingFormat { Val = NumberFormatValues.Bullet },
                new LevelText { Val = "\u2022" },
                new LevelJustification { Val = LevelJustificationValues.Left },
                new PreviousParagraphProperties(new Indentation { Left = "720", Hanging = "360" }))
            { LevelIndex = 0 };
            // The schema lists every abstractNum before any num, which the Numbering constructor's
            // argument order keeps; instance 1 reaches this level through abstract id 0.
            AbstractNum abstractNum = new AbstractNum(new MultiLevelType { Val = MultiLevelValues.SingleLevel }, level) { AbstractNumberId = 0 };
            NumberingInstance numberingInstance = new NumberingInstance(new AbstractNumId { Val = 0 }) { NumberID = 1 };
            numberingPart.Numbering = new Numbering(abstractNum, numberingInstance);
        }

        // Generates content of styleDefinitionsPart.
        private static void GenerateStyleDefinitionsPartContent(StyleDefinitionsPart styleDefinitionsPart)
        {
            // mc:Ignorable names prefixes in scope, so the namespace call that follows must
            // declare w14 on this element.
            Styles styles = new Styles() { MCAttributes = new MarkupCompatibilityAttributes() { Ignorable = "w14" } };
            styles.AddNamespaceDeclarationsStyleDefinitionsPart();
            AppendAllStyles(styles);
            styleDefinitionsPart.Styles = styles;
        }

        // Generates content of stylesWithEffectsPart.
        private static void GenerateStylesWithEffectsPartContent(StylesWithEffectsPart stylesWithEffectsPart)
        {
            // The effects part also marks wp14 ignorable; its namespace call has to declare both
            // prefixes for the same reason.
            Styles styles = new Styles() { MCAttributes = new MarkupCompatibilityAttributes() { Ignorable = "w14 wp14" } };
            styles.AddNamespaceDeclarationsStylesWithEffectsPart();
            AppendAllStyles(styles);
            stylesWithEffectsPart.Styles = styles;
        }

        private static void AppendAllStyles(Styles styles)
        {
            // The schema puts docDefaults and latentStyles ahead of every style element; after
            // them, each heading, title, header and footer paragraph style sits next to its linked
            // character style.
            styles.Append(GenerateDocDefaults());
            styles.Append(GenerateLatentStyles());
            styles.Append(GenerateStyleNormal());
            styles.Append(GenerateStyleHeading1());
            styles.Append(GenerateStyleHeading1Char());
            styles.Append(GenerateStyleHeading2());
            styles.Append(GenerateStyleHeading2Char());
            styles.Append(GenerateStyleTitle());
            styles.Append(GenerateStyleTitleChar());
            styles.Append(GenerateStyleDefaultParagraphFont());
            styles.Append(GenerateStyleNoSpacing());
            styles.Append(GenerateStyleTableNormal());
            styles.Append(GenerateStyleNoList());
            styles.Append(GenerateStyleTableGrid());
            styles.Append(GenerateStyleLightShading());
            styles.Append(GenerateStyleHeader());
            styles.Append(GenerateStyleHeaderChar());
            styles.Append(GenerateStyleFooter());
            styles.Append(GenerateStyleFooterChar());
            styles.Append(GenerateStyleListParagraph());
        }

        private static DocDefaults GenerateDocDefaults()
        {
            // Body text is 11 pt in the theme's minor font; FontSize and FontSizeComplexScript
            // both take half-points, so one converted string serves both.
            string halfPoints = ToHalfPoints(11);
            var runProperties = new RunPropertiesBaseStyle(
                new RunFonts { AsciiTheme = ThemeFontValues.MinorHighAnsi, HighAnsiTheme = ThemeFontValues.MinorHighAnsi, EastAsiaTheme = ThemeFontValues.MinorEastAsia, ComplexScriptTheme = ThemeFontValues.MinorBidi },
                new FontSize { Val = halfPoints },
                new FontSizeComplexScript { Val = halfPoints });
            var paragraphProperties = new ParagraphPropertiesBaseStyle(
                new SpacingBetweenLines { After = "200", Line = "276", LineRule = LineSpacingRuleValues.Auto });
            return new DocDefaults(new RunPropertiesDefault(runProperties), new ParagraphPropertiesDefault(paragraphProperties));
        }

        /// <summary>
        /// No exceptions: the built-in styles not defined here keep these defaults.
        /// </summary>
        private static LatentStyles GenerateLatentStyles()
        {
            return new LatentStyles { DefaultLockedState = false, DefaultUiPriority = 99, DefaultSemiHidden = false, DefaultUnhideWhenUsed = false, DefaultPrimaryStyle = false };
        }

        private static Style GenerateStyleNormal()
        {
            // Default makes this the style of paragraphs that name none; with no basedOn it takes
            // the document defaults directly, and PrimaryStyle writes qFormat, which lists it
            // among the quick styles.
            Style style = NewStyle(StyleValues.Paragraph, NORMAL, "Normal");
            style.Default = true;
            style.Append(new PrimaryStyle());
            return style;
        }

        private static Style GenerateStyleHeading1()
        {
            // Heading 1: 480 twentieths (24 pt) of space before, outline level 0 as the top
            // outline level, 14 pt text.
            return NewHeadingStyle(HEADING1, "heading 1", HEADING1_CHAR, "480", 0, 14, "365F91");
        }

        private static Style GenerateStyleHeading1Char()
        {
            // UI priority 9 matches the paragraph heading, and the same run properties make text
            // in this character style look like the heading.
            Style style = NewLinkedCharacterStyle(HEADING1_CHAR, "Heading 1 Char", HEADING1, 9);
            style.Append(NewHeadingRunProperties(14, "365F91"));
            return style;
        }

        private static Style GenerateStyleHeading2()
        {
            // Heading 2: 200 twentieths (10 pt) before, outline level 1, 13 pt text.
            return NewHeadingStyle(HEADING2, "heading 2", HEADING2_CHAR, "200", 1, 13, "4F81BD");
        }

        private static Style GenerateStyleHeading2Char()
        {
            Style style = NewLinkedCharacterStyle(HEADING2_CHAR, "Heading 2 Char", HEADING2, 9);
            style.Append(NewHeadingRunProperties(13, "4F81BD"));
            return style;
        }

        private static Style GenerateStyleTitle()
        {
            Style style = NewStyle(StyleValues.Paragraph, TITLE, "Title", NORMAL, NORMAL, TITLE_CHAR);
            style.Append(new UIPriority { Val = 10 }, new PrimaryStyle());
            style.Append(new StyleParagraphProperties(new SpacingBetweenLines { After = "300", Line = "240", LineRule = LineSpacingRuleValues.Auto }, new ContextualSpacing()));
            style.Append(NewHeadingRunProperties(26, "17365D"));
            return style;
        }

        private static Style GenerateStyleTitleChar()
        {
            Style style = NewLinkedCharacterStyle(TITLE_CHAR, "Title Char", TITLE, 10);
            style.Append(NewHeadingRunProperties(26, "17365D"));
            return style;
        }

        private static Style GenerateStyleDefaultParagraphFont()
        {
            // Default on a character style makes it the style runs fall back to; every linked
            // character style here is based on it.
            Style style = NewStyle(StyleValues.Character, "DefaultParagraphFont", "Default Paragraph Font");
            style.Default = true;
            style.Append(new UIPriority { Val = 1 }, new SemiHidden(), new UnhideWhenUsed());
            return style;
        }

        private static Style GenerateStyleNoSpacing()
        {
            Style style = NewStyle(StyleValues.Paragraph, NO_SPACING, "No Spacing");
            style.Append(new UIPriority { Val = 1 }, new PrimaryStyle());
            style.Append(NewNoSpacingParagraphProperties());
            return style;
        }

        private static Style GenerateStyleTableNormal()
        {
            Style style = NewStyle(StyleValues.Table, "TableNormal", "Normal Table");
            style.Default = true;
            style.Append(new UIPriority { Val = 99 }, new SemiHidden(), new UnhideWhenUsed());
            // 108 dxa is 108 / 1440 = 0.075 inch of padding on each cell's left and right, with
            // none at top and bottom, and the table itself has no indent.
            style.Append(new StyleTableProperties(
                new TableIndentation { Width = 0, Type = TableWidthUnitValues.Dxa },
                new TableCellMarginDefault(
                    new TopMargin { Width = "0", Type = TableWidthUnitValues.Dxa },
                    new TableCellLeftMargin { Width = 108, Type = TableWidthValues.Dxa },
                    new BottomMargin { Width = "0", Type = TableWidthUnitValues.Dxa },
                    new TableCellRightMargin { Width = 108, Type = TableWidthValues.Dxa })));
            return style;
        }

        private static Style GenerateStyleNoList()
        {
            Style style = NewStyle(StyleValues.Numbering, "NoList", "No List");
            // Default makes this the numbering style of lists that name none.
            style.Default = true;
            style.Append(new UIPriority { Val = 99 }, new SemiHidden(), new UnhideWhenUsed());
            return style;
        }

        private static Style GenerateStyleTableGrid()
        {
            Style style = NewStyle(StyleValues.Table, "TableGrid", "Table Grid", "TableNormal");
            style.Append(new UIPriority { Val = 59 });
            style.Append(NewNoSpacingParagraphProperties());
            // Border Size is in eighths of a point, so 4 is a half-point single line on every
            // outer edge and between all cells; the auto colour leaves the choice to the reader.
            style.Append(new StyleTableProperties(new TableBorders(
                new TopBorder { Val = BorderValues.Single, Color = AUTO, Size = 4, Space = 0 },
                new LeftBorder { Val = BorderValues.Single, Color = AUTO, Size = 4, Space = 0 },
                new BottomBorder { Val = BorderValues.Single, Color = AUTO, Size = 4, Space = 0 },
                new RightBorder { Val = BorderValues.Single, Color = AUTO, Size = 4, Space = 0 },
                new InsideHorizontalBorder { Val = BorderValues.Single, Color = AUTO, Size = 4, Space = 0 },
                new InsideVerticalBorder { Val = BorderValues.Single, Color = AUTO, Size = 4, Space = 0 })));
            return style;
        }

        /// <summary>
        /// Lines above and below the table and under the bold first row, and shaded bands.
        /// </summary>
        private static Style GenerateStyleLightShading()
        {
            Style style = NewStyle(StyleValues.Table, LIGHT_SHADING, "Light Shading", "TableNormal");
            style.Append(new UIPriority { Val = 60 });
            style.Append(NewNoSpacingParagraphProperties());
            // Band sizes of 1 make the banding alternate every row and every column; the outer
            // rules are 8 eighths, a 1 pt black line.
            style.Append(new StyleTableProperties(
                new TableStyleRowBandSize { Val = 1 },
                new TableStyleColumnBandSize { Val = 1 },
                new TableBorders(
                    new TopBorder { Val = BorderValues.Single, Color = "000000", Size = 8, Space = 0 },
                    new BottomBorder { Val = BorderValues.Single, Color = "000000", Size = 8, Space = 0 })));
            // The FirstRow override bolds the first row's text and draws a 1 pt rule under its
            // cells.
            style.Append(new TableStyleProperties(
                new RunPropertiesBaseStyle(new Bold(), new BoldComplexScript()),
                new TableStyleConditionalFormattingTableCellProperties(new TableCellBorders(
                    new BottomBorder { Val = BorderValues.Single, Color = "000000", Size = 8, Space = 0 })))
            { Type = TableStyleOverrideValues.FirstRow });
            // Odd row bands and odd column bands get the same grey fill, so a cell in both kinds
            // of band shows that one fill and cells in only even bands stay unshaded.
            foreach (TableStyleOverrideValues band in new[] { TableStyleOverrideValues.Band1Vertical, TableStyleOverrideValues.Band1Horizontal })
            {
                style.Append(new TableStyleProperties(new TableStyleConditionalFormattingTableCellProperties(
                    new Shading { Val = ShadingPatternValues.Clear, Color = AUTO, Fill = "C0C0C0" }))
                { Type = band });
            }
            return style;
        }

        private static Style GenerateStyleHeader()
        {
            // Header and footer paragraphs rest on Normal without spacing and link to the
            // HeaderChar and FooterChar styles built right after them.
            return NewHeaderOrFooterStyle(HEADER, "header", "HeaderChar");
        }

        private static Style GenerateStyleHeaderChar()
        {
            return NewLinkedCharacterStyle("HeaderChar", "Header Char", HEADER, 99);
        }

        private static Style GenerateStyleFooter()
        {
            return NewHeaderOrFooterStyle(FOOTER, "footer", "FooterChar");
        }

        private static Style GenerateStyleFooterChar()
        {
            return NewLinkedCharacterStyle("FooterChar", "Footer Char", FOOTER, 99);
        }

        /// <summary>
        /// The style of AppendBullet's paragraphs; readers that meet an undefined style, as
        /// LibreOffice does, may drop the bullet with it.
        /// </summary>
        private static Style GenerateStyleListParagraph()
        {
            // The 720-twip left indent matches the bullet level's text indent in the numbering
            // part.
            Style style = NewStyle(StyleValues.Paragraph, "ListParagraph", "List Paragraph", NORMAL);
            style.Append(new UIPriority { Val = 34 }, new PrimaryStyle());
            style.Append(new StyleParagraphProperties(new Indentation { Left = "720" }, new ContextualSpacing()));
            return style;
        }

        /// <summary>
        /// The name and the optional basedOn, next and link, in the order the schema asks for.
        /// </summary>
        private static Style NewStyle(StyleValues type, string styleId, string name, string basedOn = null, string next = null, string link = null)
        {
            // Callers append the remaining children after these and must keep the schema order:
            // uiPriority, semiHidden, unhideWhenUsed, qFormat, then paragraph, run and table
            // properties, then conditional table formats.
            Style style = new Style { Type = type, StyleId = styleId };
            style.Append(new StyleName { Val = name });
            if (basedOn != null)
                style.Append(new BasedOn { Val = basedOn });
            if (next != null)
                style.Append(new NextParagraphStyle { Val = next });
            if (link != null)
                style.Append(new LinkedStyle { Val = link });
            return style;
        }

        private static Style NewLinkedCharacterStyle(string styleId, string name, string link, int uiPriority)
        {
            // Linked character styles rest on DefaultParagraphFont and have no next style;
            // CustomStyle marks them as not built in.
            Style style = NewStyle(StyleValues.Character, styleId, name, "DefaultParagraphFont", null, link);
            style.CustomStyle = true;
            style.Append(new UIPriority { Val = uiPriority });
            return style;
        }

        private static Style NewHeadingStyle(string styleId, string name, string link, string spacingBefore, int outlineLevel, int fontSizeInPoints, string colour)
        {
            // Next points to Normal, so the paragraph after a heading goes back to body text;
            // KeepNext keeps a heading on the page of its following paragraph and KeepLines keeps
            // its own lines together.
            Style style = NewStyle(StyleValues.Paragraph, styleId, name, NORMAL, NORMAL, link);
            style.Append(new UIPriority { Val = 9 }, new PrimaryStyle());
            style.Append(new StyleParagraphProperties(new KeepNext(), new KeepLines(), new SpacingBetweenLines { Before = spacingBefore, After = "0" }, new OutlineLevel { Val = outlineLevel }));
            style.Append(NewHeadingRunProperties(fontSizeInPoints, colour));
            return style;
        }

        private static Style NewHeaderOrFooterStyle(string styleId, string name, string link)
        {
            // No next style is given, so a new paragraph after a header or footer paragraph keeps
            // the same style.
            Style style = NewStyle(StyleValues.Paragraph, styleId, name, NORMAL, null, link);
            style.Append(new UIPriority { Val = 99 }, new UnhideWhenUsed());
            style.Append(NewNoSpacingParagraphProperties());
            return style;
        }

        private static StyleParagraphProperties NewNoSpacingParagraphProperties()
        {
            // After 0 and single line spacing (240 with Auto) replace the defaults' 10 pt after
            // and 1.15 lines for No Spacing, both table styles and the header and footer.
            return new StyleParagraphProperties(new SpacingBetweenLines { After = "0", Line = "240", LineRule = LineSpacingRuleValues.Auto });
        }

        /// <summary>
        /// Headings and the title are bold in the theme's major font; their linked character
        /// styles take the same run properties.
        /// </summary>
        private static StyleRunProperties NewHeadingRunProperties(int fontSizeInPoints, string colour)
        {
            // For the 26 pt title this gives its half-point string, used for both the normal and
            // the complex-script size.
            string halfPoints = ToHalfPoints(fontSizeInPoints);
            return new StyleRunProperties(
                new RunFonts { AsciiTheme = ThemeFontValues.MajorHighAnsi, HighAnsiTheme = ThemeFontValues.MajorHighAnsi, EastAsiaTheme = ThemeFontValues.MajorEastAsia, ComplexScriptTheme = ThemeFontValues.MajorBidi },
                new Bold(),
                new BoldComplexScript(),
                new Color { Val = colour },
                new FontSize { Val = halfPoints },
                new FontSizeComplexScript { Val = halfPoints });
        }
    }
}
