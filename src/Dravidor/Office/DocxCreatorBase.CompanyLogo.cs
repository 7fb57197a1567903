/*
 * Embeds a company logo as an image part of the document header, taken from the file path the
 * subclass supplies or, when that path is null or empty, from LogoImage. GetCompanyLogoSize makes
 * the same choice, so the size it reports matches what AddCompanyLogo embeds. A path to a missing
 * file gives no logo and no size, with no fallback to LogoImage.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DocumentFormat.OpenXml.Packaging;

namespace Dravidor.Office
{
    public abstract partial class DocxCreatorBase : OpenXmlPackageCreatorBase
    {
        /// <summary>
        /// Used only when GetCompanyLogoFileName returns no name.
        /// </summary>
        protected virtual Image LogoImage => null;
        /// <summary>
        /// Must agree with LogoImagePartType, since the image is encoded in this format but
        /// declared as that part type.
        /// </summary>
        protected virtual ImageFormat LogoImageFormat => ImageFormat.Png;
        protected virtual ImagePartType LogoImagePartType => ImagePartType.Png;

        protected abstract string GetCompanyLogoFileName();

        /// <summary>
        /// The pixel size of the logo that AddCompanyLogo adds, or null when it adds none.
        /// </summary>
        private Size? GetCompanyLogoSize()
        {
            string logo = GetCompanyLogoFileName();
            if (!string.IsNullOrEmpty(logo))
            {
                if (!File.Exists(logo))
                    return null;
                // Disposing releases the file, which Image.FromFile holds open.
                using (Image image = Image.FromFile(logo))
                {
                    return image.Size;
                }
            }
            return LogoImage?.Size;
        }

        protected void AddCompanyLogo()
        {
            string logo = GetCompanyLogoFileName();
            if (!string.IsNullOrEmpty(logo))
            {
                if (!File.Exists(logo))
                    return;
                // The header part with ID_HEADER must already exist in MainDocumentPart.
                var headerPart = (HeaderPart)MainDocumentPart.GetPartById(ID_HEADER);
                var imagePart = headerPart.AddImagePart(LogoImagePartType, ID_IMAGE);
                using (var stream = new FileStream(logo, FileMode.Open, FileAccess.Read))
                {
                    // The file's bytes are copied unchanged, so they must already be in
                    // LogoImagePartType's format.
                    imagePart.FeedData(stream);
                }
            }
            else if (LogoImage != null)
            {
                var headerPart = (HeaderPart)MainDocumentPart.GetPartById(ID_HEADER);
                var imagePart = headerPart.AddImagePart(LogoImagePartType, ID_IMAGE);
                using (var stream = new MemoryStream())
                {
                    LogoImage.Save(stream, LogoImageFormat);
                    // Rewinds after Save so that FeedData reads from the start; otherwise nothing
                    // would be copied.
                    stream.Position = 0;
                    imagePart.FeedData(stream);
                }
            }
        }
    }
}
