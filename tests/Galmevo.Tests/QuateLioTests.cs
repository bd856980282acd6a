/*
 * Tests library pieces without the main window: parsing of downloaded device records, unit
 * conversion, the undo manager, the file header's XML round trip, the feature flags of each
 * product variant, the updater with no server, saving a data file and the WAV header. Device types
 * are created by name through reflection with a stub main form. Tests that change static state,
 * such as the units, the variant or the preferences, set it up first and put it back in finally.
 */
using System;
using System.IO;
using System.Text;
using Calnoza.Utils.IO;
using Galmevo.Updater;
using QuateLio;
using Xunit;

namespace Galmevo.Tests
{
    public class QuateLioTests
    {
        /// <summary>
        /// Stub main form that keeps the last status text a device sets; Downloader is null.
        /// </summary>
        private class MainFormWithStatus : IMainForm
        {
            public string LastStatus;
            public string Status { set { LastStatus = value; } }
            public MDLComm Downloader { get { return null; } }
        }

        /// <summary>
        /// throwOnError is true, so an unknown type name throws rather than returning null; the
        /// type needs a constructor taking the main form alone.
        /// </summary>
        private static BaseCommDevice MakeDevice(string typeName, IMainForm mainForm)
        {
            var type = typeof(BaseCommDevice).Assembly.GetType("QuateLio." + typeName, true);
            return (BaseCommDevice)Activator.CreateInstance(type, mainForm);
        }

        [Fact]
        public void BoretrakCablelessRecordEndsOnTheSecondColonAndSavesBothSections()
        {
            var mainForm = new MainFormWithStatus();
            var device = MakeDevice("Boretrak2mClType", mainForm);
            // Two sections, each closed by ':'; the first is 13 characters long and the second 12,
            // for 25 bytes in all.
            byte[] record = Encoding.ASCII.GetBytes("H1,10.0,45.0:S1,0.5,-2.1:");

            int endAt = -1;
            // Characters are fed one at a time, as a download delivers them, and the loop stops at
            // the first one that EndOfTran reports as the end.
            for (int i = 0; i < record.Length && endAt < 0; i++)
                if (device.EndOfTran((char)record[i]))
                    endAt = i;

            // The end is expected at index 24, the second colon; the colon at index 12 must not
            // end the record.
            Assert.Equal(record.Length - 1, endAt);
            Assert.False(string.IsNullOrEmpty(mainForm.LastStatus));
            Assert.Equal(1200, device.BaudRate);

            string file = Path.Combine(Path.GetTempPath(), "boretrak-" + Guid.NewGuid().ToString("N") + ".CDP");
            try
            {
                // The record is split after the first colon: the first section goes to the given
                // path and the rest to the same name with a .CDL extension.
                device.SaveFile(file, Encoding.ASCII.GetString(record));
                Assert.Equal("H1,10.0,45.0:", File.ReadAllText(file));
                Assert.Equal("S1,0.5,-2.1:", File.ReadAllText(Path.ChangeExtension(file, "CDL")));
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup also works when saving
                // failed.
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, "CDL"));
            }
        }

        [Fact]
        public void QuarrymanSwitchRecordMovesItsHeaderBehindTheReading()
        {
            var device = MakeDevice("MDLMK3SwitchType", new MainFormWithStatus());
            string data = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes("xR123456ABCDEFGHIJKLy"));
            device.PostProcess(ref data);
            // The seven-character header "R123456" and the twelve characters after it swap places,
            // while the characters on either side stay where they are.
            Assert.Equal("xABCDEFGHIJKLR123456y", data);
        }

        // A record cut short at the end of a download is kept as it came.
        [Fact]
        public void QuarrymanSwitchRecordCutShortIsKeptAsItCame()
        {
            var device = MakeDevice("MDLMK3SwitchType", new MainFormWithStatus());
            // Only three characters follow the header, fewer than the twelve a full reading needs.
            string data = "xR123456ABC";
            device.PostProcess(ref data);
            Assert.Equal("xR123456ABC", data);
        }

        /// <summary>
        /// No-op owner; the undo tests only need the manager's own stacks.
        /// </summary>
        private class UndoOwner : IUndoOwnerState
        {
            public UndoOwnerState GetSystemState() { return new UndoOwnerState(); }
            public void SetSystemState(UndoOwnerState state) { }
            public void UpdateUndoState(bool wasCommit) { }
        }

        [Fact]
        public void LengthAndMassConvertBetweenMetricAndImperial()
        {
            // false converts to imperial: 10 m / 0.3048 = 32.8084 ft, and 100 kg / 0.45359237 =
            // 220.46226 lb; true leaves metres unchanged.
            Assert.Equal(32.8084, UnitsMgr.Convert(10.0, UnitType.Length, false), 4);
            Assert.Equal(10.0, UnitsMgr.Convert(10.0, UnitType.Length, true), 10);
            Assert.Equal(220.46226, UnitsMgr.Convert(100.0, UnitType.DeckWeight, false), 5);

            bool wasMetric = UnitsMgr.IsMetric;
            // UnitsMgr's setting is static, so the previous value is saved above and restored in
            // finally.
            UnitsMgr.SetUnitsDirect(false);
            try
            {
                // ConvertExternal goes from the current imperial units to metric: 10 ft = 3.048 m,
                // and 100 lb = 45.359237 kg.
                Assert.Equal(3.048, UnitsMgr.ConvertExternal(10.0, UnitType.Length), 6);
                Assert.Equal(45.359237, UnitsMgr.ConvertExternal(100.0, UnitType.ProductWeight), 5);
            }
            finally
            {
                UnitsMgr.SetUnitsDirect(wasMetric);
            }
        }

        [Fact]
        public void BearingIsWrappedIntoOneTurnOfDegrees()
        {
            // Radians in, degrees out, wrapped into [0, 360): −π/2 gives −90, which becomes 270,
            // and 2.5π gives 450, which becomes 90.
            Assert.Equal(270.0, UnitsMgr.Convert(-Math.PI / 2, UnitType.Bearing, true), 9);
            Assert.Equal(90.0, UnitsMgr.Convert(2.5 * Math.PI, UnitType.Bearing, true), 9);
        }

        [Fact]
        public void EditIsUndoneAndRedone()
        {
            var undo = new UndoManager(new UndoOwner());
            var header = new FileHeader { Title = "Bench 12" };

            undo.BeginTransaction("Rename blast");
            // The object is marked before it is changed, and undoing brings back its marked value
            // "Bench 12".
            undo.MarkForEditUndo(header);
            header.Title = "Bench 14";
            undo.CommitTransaction();

            Assert.Equal("Rename blast", undo.NextUndoDescription());
            Assert.True(undo.Undo());
            Assert.Equal("Bench 12", header.Title);
            Assert.Equal("Rename blast", undo.NextRedoDescription());
            Assert.True(undo.Redo());
            Assert.Equal("Bench 14", header.Title);
            // After a redo the edit can be undone again and nothing is left to redo.
            Assert.True(undo.CanUndo());
            Assert.False(undo.CanRedo());
        }

        [Fact]
        public void NestedTransactionIsRecordedOnceAndANewEditDropsTheRedo()
        {
            var undo = new UndoManager(new UndoOwner());
            var header = new FileHeader { Author = "A" };

            undo.BeginTransaction("Outer");
            undo.BeginTransaction("Inner");
            undo.MarkForEditUndo(header);
            header.Author = "B";
            undo.CommitTransaction();
            // Committing the inner transaction leaves the outer one open and records nothing yet.
            Assert.True(undo.InTransaction());
            Assert.False(undo.CanUndo());
            undo.CommitTransaction();
            // Only the outermost commit records an entry, under the outer description.
            Assert.Equal(new[] { "Outer" }, undo.AllUndoDescriptions());

            undo.Undo();
            Assert.True(undo.CanRedo());
            // A new committed edit after an undo clears the redo stack.
            undo.BeginTransaction("Other");
            undo.MarkForEditUndo(header);
            header.Author = "C";
            undo.CommitTransaction();
            Assert.False(undo.CanRedo());
            Assert.False(undo.Redo());
        }

        [Fact]
        public void FileHeaderIsWrittenAndReadBackWithItsVersion()
        {
            var header = new FileHeader { Title = "Pit 3", Author = "Planner", Description = "Stage 2", Thumbnail = new byte[] { 1, 2, 3 } };
            // The part after the slash is read back as ApplicationVersion.
            header.ApplicationName = "ShotPlus/6.1.0.4";

            var stream = new MemoryStream();
            using (var wr = new XmlExtendedWriter(stream, Encoding.UTF8) { ShortFormat = true })
            {
                wr.WriteRoot(header);
                wr.Flush();
                // The writer is flushed before rewinding, so the reader sees the whole document.
                stream.Position = 0;
                var rd = new XmlExtendedReader(stream);
                // The reader can create FileHeader only after that assembly's classes are
                // registered.
                rd.AddAssemblyClasses(typeof(FileHeader).Assembly);
                var read = (FileHeader)rd.ReadRoot();
                rd.Close();

                Assert.Equal(FileHeader.LATEST_FILE_VER, read.FileVersion);
                Assert.Equal("6.1.0.4", read.ApplicationVersion);
                Assert.Equal("Pit 3", read.Title);
                Assert.Equal("Planner", read.Author);
                Assert.Equal("Stage 2", read.Description);
                // A header written once is read back with revision 1.
                Assert.Equal(1, read.Revision);
                Assert.Equal(new byte[] { 1, 2, 3 }, read.Thumbnail);
            }
        }

        [Fact]
        public void VariantSetAtStartDecidesTheFeatures()
        {
            // Variant is static, so it is restored in finally for other tests.
            var before = SPFeatures.Variant;
            try
            {
                SPFeatures.Variant = SPFeatures.SPVariant.Shotplus;
                Assert.False(SPFeatures.VibrationModel);
                Assert.False(SPFeatures.UseHorizons);
                Assert.False(SPFeatures.AllowMonteCarlo);
                Assert.True(SPFeatures.AllowTrials);
                Assert.True(SPFeatures.Allow12Intercepts);

                SPFeatures.Variant = SPFeatures.SPVariant.ShotplusPrem;
                Assert.True(SPFeatures.VibrationModel);
                Assert.True(SPFeatures.UseHorizons);
                Assert.False(SPFeatures.AllowMonteCarlo);
                Assert.False(SPFeatures.AllowTrials);

                SPFeatures.Variant = SPFeatures.SPVariant.ShotplusGalmevo;
                Assert.True(SPFeatures.AllowMonteCarlo);
                Assert.True(SPFeatures.StrataBlasting);
            }
            finally
            {
                SPFeatures.Variant = before;
            }
        }

        [Fact]
        public void UpdateWithoutAServerEndsAsCannotConnect()
        {
            // Fresh preferences under this class's name.
            TestPreferences.Fresh("QuateLioTests");
            string app = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"), "App.exe");
            var update = new RemoteUpdate(Guid.NewGuid().ToString(), RemoteUpdatePromotion.Beta, "AU", Path.GetDirectoryName(app), app, false);
            try
            {
                update.PerformRemoteUpdate();
                // With no update server reachable, the update ends in usCantConnect rather than
                // throwing.
                Assert.Equal(UpdateStatus.usCantConnect, update.UpdateStatus);

                string result;
                Assert.False(WebServiceConnector.TestConnection(out result));
                Assert.False(string.IsNullOrEmpty(result));
            }
            finally
            {
                // the web service proxy leaves System.Web's configuration in place of the program's
                CloudServiceFixture.UseTheProgramsConfigurationAgain();
            }
        }

        [Fact]
        public void FileSavedAgainWithoutBackupCopiesHoldsTheNewData()
        {
            TestPreferences.Fresh("QuateLioTests");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".spb");
            string text = null;
            // The save callback writes whatever text holds at save time into the "Data.Xml"
            // stream.
            var mgr = new DataFileMgr(null, false, 10, 0, (m, recovery) =>
            {
                m.SaveStream("Data.Xml", new MemoryStream(Encoding.UTF8.GetBytes(text)));
                return true;
            });
            try
            {
                mgr.Filename = file;
                text = "first";
                mgr.SaveFile(false);
                text = "second";
                // The second save must replace the first one's data.
                mgr.SaveFile(false);

                using (var reader = new StreamReader(mgr.GetStreamFromFile("Data.Xml")))
                    Assert.Equal("second", reader.ReadToEnd());
            }
            finally
            {
                mgr.CloseFile();
                File.Delete(file);
            }
        }

        [Fact]
        public void WaveHeaderDeclaresTheBytesItHolds()
        {
            // Four 16-bit stereo frames: 16 bytes of data
            var data = new byte[16];

            // A standard WAV file has a 44-byte header: the RIFF size at offset 4 is 36 plus the
            // data, and the data chunk size is at offset 40. For 16 bytes this gives 52, 16 and a
            // length of 60.
            using (var wave = SoundManager.MakeWave(data, 22050, 16, 2))
            using (var reader = new BinaryReader(wave))
            {
                wave.Position = 4;
                Assert.Equal(36 + data.Length, reader.ReadInt32());
                wave.Position = 40;
                Assert.Equal(data.Length, reader.ReadInt32());
                Assert.Equal(44 + data.Length, wave.Length);
            }
        }
    }
}
