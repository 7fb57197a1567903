/*
 * Checks that ReplaceKeys replaces every key with its value and turns new lines in a value into
 * <br> only for an HTML body.
 */
using System;
using Xunit;

namespace Dravidor.Office.Tests
{
    public class OutlookBodyKeyValuesTests
    {
        [Theory]
        [InlineData(true, "Dear Ann<br>Smith, about Bridge.")]
        [InlineData(false, "Dear Ann\nSmith, about Bridge.")]
        public void ReplaceKeys_ReplacesEveryKeyAndTurnsNewLinesIntoBreaksForHtml(bool isBodyHtml, string expected)
        {
            var keyValues = new OutlookBodyKeyValues { { "[Name]", "Ann" + Environment.NewLine + "Smith" }, { "[Project]", "Bridge" } };
            string body = keyValues.ReplaceKeys("Dear [Name], about [Project].", isBodyHtml);
            // The expected text is written with \n and then converted to Environment.NewLine, so
            // the test holds on any platform.
            Assert.Equal(expected.Replace("\n", Environment.NewLine), body);
        }
    }
}
