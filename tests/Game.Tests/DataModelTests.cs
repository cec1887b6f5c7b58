using System;
using System.IO;
using Xunit;

/// <summary>DataModel.LoadData.</summary>
[Collection("Engine")]
public class DataModelTests
{
    [Fact]
    public void LoadDataReadsTheFileWhenItExists()
    {
        TestData.Use("datamodel");
        string path = DataModel.dataPath;
        File.Delete(path);
        DataModel.LoadData();                                           // no file: nothing read

        File.WriteAllText(path, "{}");
        try
        {
            DataModel.LoadData();
            // While another holder locks the file, the read fails: proof that LoadData reads it.
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.Throws<IOException>(() => DataModel.LoadData());
            }
        }
        finally
        {
            File.Delete(path);
        }
    }
}
