/*
 * Extends XlsxCreatorBase, evaluating IsDocumentValid before the inherited Create runs.
 */
namespace Dravidor.Office
{
    public class TestXlsx : XlsxCreatorBase
    {
        public TestXlsx(string path) : base(path) { }

        public override void Create()
        {
            // The getter's value is discarded; base.Create follows regardless of it.
            _ = IsDocumentValid;

            base.Create();
        }
    }
}
