using System.Collections.Generic;
using System.IO;
using GALVENO.Results;
using Xunit;

namespace ZalveVan.Tests.Part028
{
    public class StageSeekTests
    {
        [Fact]
        public void AStagesBlockIsFoundInAResultsFileByItsSeek()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "stages.s02");
            try
            {
                // Two stages, one after the other; each holds member 7's two sections of six values.
                var stages = new List<FileSeekStagesEcc>();
                using (var file = new FloatBlockFile())
                {
                    file.OpenFile(path, true);
                    int seek = 0;
                    foreach (int stage in new[] { 1, 2 })
                    {
                        float[] block = new float[12];
                        for (int i = 0; i < block.Length; i++)
                        {
                            block[i] = stage * 100 + i;
                        }
                        var stageSeek = new FileSeekStagesEcc { IdStage = stage, Seek = seek, SeekMember = new Dictionary<int, FileSeekFemElem1D>() };
                        stageSeek.SeekMember[7] = new FileSeekFemElem1D { NumSection = 2, Seek = seek };
                        stages.Add(stageSeek);
                        file.Write(block, seek, block.Length);
                        seek += block.Length * sizeof(float);
                    }
                    file.CloseFile();
                }

                FileSeekFemElem1D member = stages.Find(s => s.IdStage == 2).SeekMember[7];
                using (var reader = new FloatBlockReader())
                {
                    reader.OpenFile(path);
                    float[] values = new float[member.NumSection * 6];
                    reader.Read(values, member.Seek, values.Length);
                    Assert.Equal(200, values[0]);
                    Assert.Equal(211, values[11]);
                    reader.CloseFile();
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
