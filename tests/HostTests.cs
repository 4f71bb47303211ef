/*
 * Feeds Program.Run a scripted session and checks the console text it writes.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HostTests
    {
        [Fact]
        public void ScriptBuildsObjectsSendsMessagesAndReportsErrors()
        {
            Player.Reset();
            // Write 42 then Read echoes 42, show prints the label's path and text, and both error
            // lines appear, so a failed line does not end the run.
            string text = TestScene.Output(() => Program.Run(new StringReader(
                "# a comment\n\nnew Saves Setting\nsend Saves Write 42\nsend Saves Read\n" +
                "new Dlg\nnew Dlg/Title UILabel\nset Dlg/Title.UILabel.text Hello there\nshow Dlg\n" +
                "send Nobody Read\nset Saves.Setting.nothing 1\n")));
            Assert.Contains("[host] Read returned 42", text);
            Assert.Contains("Dlg/Title: Hello there", text);
            Assert.Contains("[host] error: no object Nobody", text);
            Assert.Contains("[host] error: Setting has no field nothing", text);
        }
    }
}
