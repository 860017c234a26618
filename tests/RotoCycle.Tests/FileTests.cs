/*
 * Round-trips holders through FileManagement.FileIO, which saves when its flag is false and opens
 * when it is true, using a temporary .cyc file. The tests check that every field survives, that an
 * opened file is saved again in the current layout, how the period is coded, that a hand-built
 * old-layout file opens, and how a blank type slot is read. The last test checks that FileNameList
 * keeps only .cyc entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RotoCycle.BL;
using RotoCycle.Model;
using Xunit;

namespace RotoCycle.Tests
{
    public class FileTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own file name and no
        /// test sees another's file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyc");

        public void Dispose()
        {
            // File.Delete doesn't throw when the file was never written, so a test that fails
            // before saving still cleans up.
            File.Delete(path);
        }

        /// <summary>
        /// The file is opened into a new holder, so every value checked afterwards came from the
        /// file and not from the saved object.
        /// </summary>
        private DataHolder SaveAndOpen(DataHolder saved)
        {
            Assert.True(FileManagement.FileIO(path, false, ref saved));
            DataHolder opened = new DataHolder();
            Assert.True(FileManagement.FileIO(path, true, ref opened));
            return opened;
        }

        [Fact]
        public void SavedSimulationOpensWithEveryField()
        {
            DataHolder saved = Holders.Recorded(4, 86400);

            DataHolder opened = SaveAndOpen(saved);

            Assert.Equal("2.0", opened.Identify);
            Assert.Equal(10, opened.MT.TypeNumber);
            // Holders never sets NumberWait or NumberPreOven, and both come back as 0.
            Assert.Equal(new[] { 4, 1, 0, 2, 2, 0, 12, 20, 10, 15, 86400 },
                new[] { opened.MT.NumberArm, opened.MT.NumberOven, opened.MT.NumberWait, opened.MT.NumberCool,
                        opened.MT.NumberDemold, opened.MT.NumberPreOven, opened.MT.NumberStations, opened.MT.ArmMove,
                        opened.MT.OvenDoor, opened.MT.CoolDoor, opened.MT.Period });
            // Five entries: the empty one at index 0 and the four arms.
            Assert.Equal(5, opened.ACSL.Count);
            for (int a = 1; a <= 4; a++)
            {
                ArmCycleSettings s = saved.ACSL[a], o = opened.ACSL[a];
                Assert.Equal(s.PartName, o.PartName);
                Assert.Equal(new[] { s.Oven, s.Wait, s.Cool1, s.Cool2, s.Demold, s.Delay, s.Period8hrs, s.Period12hrs, s.Period24hrs, s.Period5days, s.Cycle },
                    new[] { o.Oven, o.Wait, o.Cool1, o.Cool2, o.Demold, o.Delay, o.Period8hrs, o.Period12hrs, o.Period24hrs, o.Period5days, o.Cycle });
                // Only records up to each arm's Cycle count are compared.
                for (int j = 1; j <= 18; j++)
                {
                    Assert.Equal(s.ArmData[j], o.ArmData[j]);
                    for (int k = 1; k <= s.Cycle; k++)
                        Assert.Equal(s.Record[k, j], o.Record[k, j]);
                }
            }

            // A file cut short inside the arm blocks is not reported as opened.
            byte[] bytes = File.ReadAllBytes(path);
            Array.Resize(ref bytes, 300);
            File.WriteAllBytes(path, bytes);
            DataHolder cut = new DataHolder();
            // ThrowsAny accepts ArgumentException or any type derived from it; opening the cut
            // file throws rather than returning false.
            Assert.ThrowsAny<ArgumentException>(() => FileManagement.FileIO(path, true, ref cut));
        }

        [Fact]
        public void HolderOfAnOpenedOldFileIsSavedInTheCurrentLayout()
        {
            DataHolder saved = Holders.Recorded(4, 28800);
            // Marking the holder with the old version doesn't change how it is saved: it opens as
            // "2.0" and keeps its ArmMove and its records.
            saved.Identify = "1.2";

            DataHolder opened = SaveAndOpen(saved);

            Assert.Equal("2.0", opened.Identify);
            Assert.Equal(20, opened.MT.ArmMove);
            Assert.Equal(saved.ACSL[4].Record[6, 18], opened.ACSL[4].Record[6, 18]);
        }

        [Fact]
        public void PeriodIsStoredAsItsCodeAndAnUnknownPeriodOpensAsEightHours()
        {
            foreach (int period in new[] { 28800, 43200, 86400, 432000, 3600 })
            {
                DataHolder opened = SaveAndOpen(Holders.Recorded(2, period));
                // The four known periods come back unchanged; 3600 has no code and opens as 28800.
                Assert.Equal(period == 3600 ? 28800 : period, opened.MT.Period);
            }
        }

        [Fact]
        public void OldLayoutFileOpens()
        {
            // The old layout: "1.2" in a 4-byte slot, the 30-byte type slot read from offset 3,
            // 2-byte machine counts from 33, 70-byte arm blocks from 53, a 4-byte period code,
            // 2-byte cycle counts, 4-byte station values and 2-byte records.
            List<byte> b = new List<byte>();
            // Writes the value as UTF-8 text at the start of a zero-filled slot of the given
            // width; Array.Copy throws if the text is longer than the slot.
            Action<object, int> put = (v, width) =>
            {
                byte[] slot = new byte[width];
                byte[] text = Encoding.UTF8.GetBytes(Convert.ToString(v));
                Array.Copy(text, slot, text.Length);
                b.AddRange(slot);
            };
            put("1.2", 4);
            // Only 29 bytes follow the version slot, so the 30-byte type slot read from offset 3
            // begins on the zero byte after "1.2", and 4 + 29 puts the machine counts at offset
            // 33.
            put(7, 29);
            // Ten counts, in this order: arms 2, oven, wait, cool and demold 1 each, pre-oven 0,
            // stations 6, arm move 12, oven door 8, cool door 9. That is 20 bytes, so the arm
            // blocks start at 53.
            foreach (int count in new[] { 2, 1, 1, 1, 1, 0, 6, 12, 8, 9 })
                put(count, 2);
            for (int a = 1; a <= 4; a++)
            {
                put("Part " + a, 30);
                // A 30-byte name and ten 4-byte values make a 70-byte block. Oven is 20 + a, so
                // arm 2 has Oven 22, and the last value, 80, is Period5days.
                foreach (int v in new[] { 20 + a, 2, 15, 0, 10, 0, 5, 8, 16, 80 })
                    put(v, 4);
            }
            // Period code 2 is expected to open as 43200.
            put(2, 4);
            foreach (int cycles in new[] { 3, 2, 0, 0 })
                put(cycles, 2);
            // 72 station values numbered 0 to 71, 18 per arm in arm order, so arm 2 stage 18 gets
            // 18 + 17 = 35.
            for (int i = 0; i < 4 * 18; i++)
                put(i, 4);
            // Records are written only for cycles that exist, arm by arm, stage by stage, then
            // cycle by cycle, each worth 10a + j + k; arm 1 stage 1 cycle 3 is 14, and arm 2 stage
            // 18 cycle 2 is 40.
            for (int a = 1; a <= 2; a++)
                for (int j = 1; j <= 18; j++)
                    for (int k = 1; k <= (a == 1 ? 3 : 2); k++)
                        put(10 * a + j + k, 2);
            File.WriteAllBytes(path, b.ToArray());

            DataHolder opened = new DataHolder();
            Assert.True(FileManagement.FileIO(path, true, ref opened));

            // Opening keeps the old version string; only saving writes "2.0".
            Assert.Equal("1.2", opened.Identify);
            Assert.Equal(7, opened.MT.TypeNumber);
            // NumberArm reads 2 although four arm blocks are stored.
            Assert.Equal(new[] { 2, 6, 12, 8, 9, 43200 },
                new[] { opened.MT.NumberArm, opened.MT.NumberStations, opened.MT.ArmMove, opened.MT.OvenDoor, opened.MT.CoolDoor, opened.MT.Period });
            Assert.Equal("Part 2", opened.ACSL[2].PartName);
            Assert.Equal(22, opened.ACSL[2].Oven);
            Assert.Equal(80, opened.ACSL[2].Period5days);
            Assert.Equal(new[] { 3, 2, 0, 0 }, new[] { opened.ACSL[1].Cycle, opened.ACSL[2].Cycle, opened.ACSL[3].Cycle, opened.ACSL[4].Cycle });
            Assert.Equal(18 + 17, opened.ACSL[2].ArmData[18]);
            Assert.Equal(10 + 1 + 3, opened.ACSL[1].Record[3, 1]);
            Assert.Equal(20 + 18 + 2, opened.ACSL[2].Record[2, 18]);
        }

        [Fact]
        public void FileWithoutTypeNumberOpensWithNoMachineType()
        {
            DataHolder saved = Holders.Recorded(4, 28800);
            Assert.True(FileManagement.FileIO(path, false, ref saved));
            byte[] bytes = File.ReadAllBytes(path);
            // Zeroes bytes 4 to 33, the type slot of the current layout; the type number then
            // reads as -1 while the counts after it still open.
            Array.Clear(bytes, 4, 30);
            File.WriteAllBytes(path, bytes);

            DataHolder opened = new DataHolder();
            FileManagement.FileIO(path, true, ref opened);

            Assert.Equal(-1, opened.MT.TypeNumber);
            Assert.Equal(4, opened.MT.NumberArm);
        }

        [Fact]
        public void FileNameListKeepsOnlyCycFiles()
        {
            FileNameList list = new FileNameList();
            list.Add(new FileDetail { Name = "a.cyc", Extension = ".cyc" });
            list.Add(new FileDetail { Name = "b.txt", Extension = ".txt" });
            list.Add(new FileDetail { Name = "c.pdf", Extension = ".pdf" });
            // Setting an entry through the indexer is filtered as Add is: the .txt replacement is
            // refused and a.cyc stays at index 0.
            list[0] = new FileDetail { Name = "d.txt", Extension = ".txt" };

            Assert.Single(list);
            Assert.Equal("a.cyc", list[0].Name);
        }
    }
}
