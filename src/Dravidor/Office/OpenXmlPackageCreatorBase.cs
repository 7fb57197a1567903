using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using System.Linq;
using A = DocumentFormat.OpenXml.Drawing;

namespace Dravidor.Office
{
    /// <summary>
    /// Creates an Open XML package at a path; subclasses add the parts, and Create writes the
    /// file.
    /// </summary>
    public abstract class OpenXmlPackageCreatorBase
    {
        protected const string ID_THEME = "rIdTheme";

        public string FilePath { get; protected set; }

        public OpenXmlPackageCreatorBase(string path)
        {
            FilePath = path;
        }

        protected abstract OpenXmlPackage Package { get; }
        protected abstract string Title { get; }

        /// <summary>
        /// True when the Open XML validator finds no error in the package as it stands.
        /// </summary>
        public bool IsDocumentValid => !new OpenXmlValidator().Validate(Package).Any();

        /// <summary>
        /// Sets the core Title, saves and closes the package, so every part must be in place
        /// before this runs.
        /// </summary>
        public virtual void Create()
        {
            Package.PackageProperties.Title = Title;
            Save();
            Package.Dispose();
        }

        public abstract void Save();

        /// <summary>
        /// Fills the part with the plainest complete Office theme: colour, font and format schemes.
        /// </summary>
        protected void AddThemePart(ThemePart themePart)
        {
            A.ColorScheme colorScheme = new A.ColorScheme(
                new A.Dark1Color(new A.RgbColorModelHex { Val = "000000" }),
                new A.Light1Color(new A.RgbColorModelHex { Val = "FFFFFF" }),
                new A.Dark2Color(new A.RgbColorModelHex { Val = "1F497D" }),
                new A.Light2Color(new A.RgbColorModelHex { Val = "EEECE1" }),
                new A.Accent1Color(new A.RgbColorModelHex { Val = "4F81BD" }),
                new A.Accent2Color(new A.RgbColorModelHex { Val = "C0504D" }),
                new A.Accent3Color(new A.RgbColorModelHex { Val = "9BBB59" }),
                new A.Accent4Color(new A.RgbColorModelHex { Val = "8064A2" }),
                new A.Accent5Color(new A.RgbColorModelHex { Val = "4BACC6" }),
                new A.Accent6Color(new A.RgbColorModelHex { Val = "F79646" }),
                new A.Hyperlink(new A.RgbColorModelHex { Val = "0000FF" }),
                new A.FollowedHyperlinkColor(new A.RgbColorModelHex { Val = "800080" }))
            { Name = "Office" };

            A.FontScheme fontScheme = new A.FontScheme(
                new A.MajorFont(new A.LatinFont { Typeface = "Cambria" }, new A.EastAsianFont { Typeface = "" }, new A.ComplexScriptFont { Typeface = "" }),
                new A.MinorFont(new A.LatinFont { Typeface = "Calibri" }, new A.EastAsianFont { Typeface = "" }, new A.ComplexScriptFont { Typeface = "" }))
            { Name = "Office" };

            A.FillStyleList fillStyleList = new A.FillStyleList();
            A.LineStyleList lineStyleList = new A.LineStyleList();
            A.EffectStyleList effectStyleList = new A.EffectStyleList();
            A.BackgroundFillStyleList backgroundFillStyleList = new A.BackgroundFillStyleList();
            // Each list needs at least three styles, from subtle to intense; all of them fill with
            // the placeholder colour of the shape that uses them.
            foreach (int lineWidth in new int[] { 9525, 25400, 38100 })
            {
                fillStyleList.Append(new A.SolidFill(new A.SchemeColor { Val = A.SchemeColorValues.PhColor }));
                lineStyleList.Append(new A.Outline(new A.SolidFill(new A.SchemeColor { Val = A.SchemeColorValues.PhColor })) { Width = lineWidth });
                effectStyleList.Append(new A.EffectStyle(new A.EffectList()));
                backgroundFillStyleList.Append(new A.SolidFill(new A.SchemeColor { Val = A.SchemeColorValues.PhColor }));
            }
            A.FormatScheme formatScheme = new A.FormatScheme(fillStyleList, lineStyleList, effectStyleList, backgroundFillStyleList) { Name = "Office" };

            A.Theme theme = new A.Theme(new A.ThemeElements(colorScheme, fontScheme, formatScheme), new A.ObjectDefaults(), new A.ExtraColorSchemeList()) { Name = "Office Theme" };
            theme.AddNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            themePart.Theme = theme;
        }
    }
}
