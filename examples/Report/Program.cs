/*
 * Builds a Word report from the lines of a markdown file and writes an empty workbook beside it,
 * with the same name and an .xlsx extension. It prints both paths, then prints an HTML mail body
 * filled with the project, the client and the report's file name.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Dravidor.Office;
using System;
using System.IO;

// Writes a report from a markdown file, a workbook beside it, and prints a mail body about them.
if (args.Length < 4)
{
    Console.Error.WriteLine("Usage: dotnet run --project examples/Report -- <markdown file> <output path> <project> <client> [logo file]");
    return 1;
}

// The arguments are the markdown file, the output path, the project, the client and an optional
// logo file; the whole markdown file is read before the report is built.
var report = new MarkdownReport(args[1], File.ReadAllLines(args[0]), args[2], args[3], args.Length > 4 ? args[4] : null);
report.Create();
Console.WriteLine(report.FilePath);

var xlsx = new TestXlsx(Path.ChangeExtension(report.FilePath, ".xlsx"));
xlsx.Create();
Console.WriteLine(xlsx.FilePath);

var keyValues = new OutlookBodyKeyValues
{
    { "[Project]", args[2] },
    { "[Client]", args[3] },
    { "[Report]", Path.GetFileName(report.FilePath) }
};
// With true the body is HTML, and the tests show that a line break inside a value then becomes
// <br>.
Console.WriteLine(keyValues.ReplaceKeys("Dear [Client],<br>the report on [Project] is attached: [Report].", true));
return 0;

/// <summary>
/// A report of the project table and the lines of a markdown file.
/// </summary>
class MarkdownReport : DocxCreatorBase
{
    private readonly string[] lines;
    private readonly string projectName;
    private readonly string clientName;
    private readonly string logoFileName;

    public MarkdownReport(string path, string[] lines, string projectName, string clientName, string logoFileName) : base(path)
    {
        this.lines = lines;
        this.projectName = projectName;
        this.clientName = clientName;
        this.logoFileName = logoFileName;
    }

    protected override string Title => projectName;
    protected override string GetProjectName() => projectName;
    protected override string GetClientName() => clientName;
    protected override string GetCompanyLogoFileName() => logoFileName;

    public override void Create()
    {
        // The table and the markdown lines must be appended before base.Create, which saves and
        // closes the package.
        AddProjectTable(DateTime.Now);
        foreach (string line in lines)
            Body.AppendMarkdown(line);
        base.Create();
    }
}
