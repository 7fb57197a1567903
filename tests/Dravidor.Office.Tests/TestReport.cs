/*
 * Concrete DocxCreatorBase for the tests, whose public fields feed the overridden settings, so a
 * test sets what it needs before calling Write. Write runs Create, which appends the test's
 * Content before base.Create writes the file. It then reopens the file read-only, and the caller
 * disposes the returned document.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Drawing;
using System.IO;

namespace Dravidor.Office.Tests
{
    /// <summary>
    /// A caller's report: its content is set by each test, then appended before base.Create.
    /// </summary>
    public class TestReport : DocxCreatorBase
    {
        public string ProjectName = "Bridge";
        public string ClientName = "Acme";
        public string LogoFileName;
        public Image Logo;
        /// <summary>
        /// Defaults to landscape with a header and footer; tests that need something else set these
        /// fields.
        /// </summary>
        public PageOrientationValues Orientation = PageOrientationValues.Landscape;
        public bool HasHeaderAndFooter = true;
        public Action<TestReport> Content;

        /// <summary>
        /// A fresh temp path for each report keeps tests apart, and the base turns it into a .docx
        /// name, as the tests check.
        /// </summary>
        public TestReport() : base(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())) { }

        protected override string Title => "Report title";
        protected override bool HasHeader => HasHeaderAndFooter;
        protected override bool HasFooter => HasHeaderAndFooter;
        protected override PageOrientationValues PageOrientation => Orientation;
        protected override Image LogoImage => Logo;
        protected override string GetProjectName() => ProjectName;
        protected override string GetClientName() => ClientName;
        protected override string GetCompanyLogoFileName() => LogoFileName;

        public Table AppendProjectTable(DateTime date) => AddProjectTable(date);

        public override void Create()
        {
            Content?.Invoke(this);
            base.Create();
        }

        /// <summary>
        /// Writes the report and opens the written file for reading.
        /// </summary>
        public WordprocessingDocument Write()
        {
            Create();
            return WordprocessingDocument.Open(FilePath, false);
        }
    }
}
