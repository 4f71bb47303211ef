/*
 * Covers small startup pieces: the gate score file, the coin save file, the delayed
 * self-destroying option object, the Logger wrapper and the mail refresh flag. Each test resets
 * the player first so files and logs start empty.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartupTests
    {
        [Fact]
        public void SettingWritesAndReadsScoreInGateFile()
        {
            Player.Reset();
            Setting saves = new GameObject("Saves").AddComponent<Setting>();
            // Reading before any write throws. A Write message creates gate.txt, and the value
            // reads back through the static instance.
            Assert.Throws<FileNotFoundException>(() => saves.Read());
            saves.SendMessage("Write", "42");
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gate.txt")));
            Assert.Equal(42, Setting.instance.Read());
        }

        [Fact]
        public void FileDataSavesAndLoadsCoins()
        {
            Player.Reset();
            // Without a save file, loadFile returns false.
            Assert.False(FileData.loadFile());
            FileData.coinstring = "1234";
            Assert.True(FileData.saveFile());
            FileData.coinstring = "0";
            Assert.True(FileData.loadFile());
            Assert.Equal("1234", FileData.coinstring);
            Assert.Equal("1234", File.ReadAllText(Path.Combine(Application.persistentDataPath, "appsave.v1")));
        }

        [Fact]
        public void OptionSingleDestoryDestroysItsObjectHalfASecondAfterStart()
        {
            Player.Reset();
            GameObject option = new GameObject("Option");
            option.AddComponent<OptionSingleDestory>();
            Player.Frame();
            Player.Wait(0.4f);
            // The object is alive at 0.4 s and gone by 0.55 s, which brackets the half-second
            // delay.
            Assert.True(option);
            Player.Wait(0.15f);
            Assert.False(option);
        }

        [Fact]
        public void LoggerWritesThroughDebug()
        {
            Player.Reset();
            Logger.Log("hello");
            // The message is still logged when the context is null.
            Logger.LogError("bad", null);
            Logger.LogException(new System.InvalidOperationException("boom"));
            Assert.Equal("hello", Player.log[0]);
            Assert.Equal("bad", Player.log[1]);
            Assert.Contains("boom", Player.log[2]);
        }

        [Fact]
        public void RefreshMailClickSetsFreshFlag()
        {
            Player.Reset();
            SingleClass.GetInstance().isFreshNum = false;
            GameObject button = new GameObject("Refresh");
            button.AddComponent<RefreshMailEvent>();
            // ClickEvent sets the shared isFreshNum flag.
            button.SendMessage("ClickEvent");
            Assert.True(SingleClass.GetInstance().isFreshNum);
        }
    }
}
