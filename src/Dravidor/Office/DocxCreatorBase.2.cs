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
        // Generates content of styleDefinitionsPart1.
        private static void GenerateStyleDefinitionsPartContent(StyleDefinitionsPart styleDefinitionsPart)
        {
            // Ignorable lists only w14, the namespace prefix this part may use; consumers that do
            // not understand it skip those elements instead of rejecting the part.
            Styles styles = new Styles() { MCAttributes = new MarkupCompatibilityAttributes() { Ignorable = "w14" } };
            styles.AddNamespaceDeclarationsStyleDefinitionsPart();
            AppendAllStyles(styles);
            // Assign only after the tree is complete, so the part never holds a partial style set.
            styleDefinitionsPart.Styles = styles;
        }

        // Generates content of stylesWithEffectsPart.
        private static void GenerateStylesWithEffectsPartContent(StylesWithEffectsPart stylesWithEffectsPart)
        {
            // The extended-effects copy also marks wp14 ignorable. It receives the same style set
            // as the standard part, so edits to AppendAllStyles reach both.
            Styles styles = new Styles() { MCAttributes = new MarkupCompatibilityAttributes() { Ignorable = "w14 wp14" } };
            styles.AddNamespaceDeclarationsStylesWithEffectsPart();
            AppendAllStyles(styles);
            stylesWithEffectsPart.Styles = styles;
        }

        /// <summary>
        /// Order matters: docDefaults must come first and latentStyles second, ahead of any style
        /// element, as the styles schema requires. Each linked character style follows its
        /// paragraph style.
        /// </summary>
        private static void AppendAllStyles(Styles styles)
        {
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
        }
    }
}
