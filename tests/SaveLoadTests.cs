/*
 * Checks SaveLoad directly. A list of float lists, including an empty list, must come back
 * unchanged from SaveFile and LoadFile. A missing or unreadable file loads as null, and DeleteFile
 * on a missing file does nothing.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

// The stroke files that both drawing games rest on.
public class SaveLoadTests : Play
{
	[Fact]
	public void StrokesAreWrittenAndReadBack()
	{
		string file = Path.Combine(DataPath, "LineDataXtest");
		List<List<float>> strokes = new List<List<float>> { new List<float> { 1.5f, 20f }, new List<float>() };

		SaveLoad.SaveFile(file, strokes);

		Assert.Equal(strokes, (List<List<float>>)SaveLoad.LoadFile(file));
	}

	[Fact]
	public void MissingOrUnreadableFilesReadAsNullAndDeletingAMissingFileDoesNothing()
	{
		string file = Path.Combine(DataPath, "LineDataYtest");
		Assert.Null(SaveLoad.LoadFile(file));
		SaveLoad.DeleteFile(file);

		File.WriteAllText(file, "not a stroke file");
		Assert.Null(SaveLoad.LoadFile(file));
		SaveLoad.DeleteFile(file);
		Assert.False(File.Exists(file));
	}
}
