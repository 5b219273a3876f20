/*
 * Reads, writes and copies files through System.IO. The save helpers create the target's folder
 * first, delete any existing file and then write the new content. The readers return null or an
 * empty string for a missing file instead of throwing. CopyFolder walks subfolders recursively and
 * builds each destination path by plain string concatenation.
 */
using System.IO;

public class FileUtils {

	/// <summary>
	/// A missing file gives null, not an empty array, so callers must check for null before using
	/// the bytes.
	/// </summary>
	public static byte[] LoadByteFromFile(string fileName)
	{
		if (!File.Exists (fileName))
			return null;
		return File.ReadAllBytes (fileName);
	}

	/// <summary>
	/// Unlike SaveText, this does not create the folder. WriteLine also adds a line break after the
	/// text, so reading the file back returns the text plus a newline.
	/// </summary>
	public static void CreateOrWriteFile(string fileName, string text)
	{
		FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(fs);
		fs.SetLength(0);
		//开始写入
		sw.WriteLine(text);
		//清空缓冲区
		sw.Close();
		//关闭文件
		sw.Dispose();
	}

	/// <summary>
	/// The whole buffer is written in one call. Because any old file is deleted first, a shorter
	/// buffer leaves no trailing bytes from the previous content.
	/// </summary>
	public static void SaveBytes(string fileName, byte[] buffer)
	{
		if (!Directory.Exists(StringExtension.GetDirectoryName(fileName)))
		{
			Directory.CreateDirectory(StringExtension.GetDirectoryName(fileName));
		}
		if (File.Exists(fileName))
		{
			File.Delete(fileName);
		}
		FileStream fileStream = new FileStream(fileName, FileMode.Create);
		try
		{
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try
			{
				binaryWriter.Write(buffer);
				binaryWriter.Flush();
				binaryWriter.Close();
			}
			finally
			{
				if (binaryWriter != null)
				{
					binaryWriter.Close();
				}
			}
			fileStream.Close();
		}
		finally
		{
			if (fileStream != null)
			{
				fileStream.Close();
			}
		}
	}

	public static void SaveText(string fileName, string text)
	{
		if (!Directory.Exists(StringExtension.GetDirectoryName(fileName)))
		{
			Directory.CreateDirectory(StringExtension.GetDirectoryName(fileName));
		}
		if (File.Exists(fileName))
		{
			File.Delete(fileName);
		}
		FileStream fileStream = new FileStream(fileName, FileMode.Create);
		try
		{
			StreamWriter streamWriter = new StreamWriter(fileStream);
			try
			{
				streamWriter.Write(text);
				streamWriter.Flush();
				streamWriter.Close();
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Dispose();
				}
			}
			fileStream.Close();
		}
		finally
		{
			if (fileStream != null)
			{
				fileStream.Dispose();
			}
		}
	}

	public static string LoadFile(string fileName)
	{
		// A missing file returns string.Empty, so callers cannot tell it apart from an existing
		// empty file.
		if (!File.Exists(fileName))
		{
			return string.Empty;
		}
		StreamReader streamReader = File.OpenText(fileName);
		string result;
		try
		{
			result = streamReader.ReadToEnd();
		}
		finally
		{
			if (streamReader != null)
			{
				streamReader.Dispose();
			}
		}
		return result;
	}

    /// <summary>
    /// The destination must end with a slash because names are appended directly. For example,
    /// "Out/" plus subfolder "A" becomes "Out/A/", but "Out" would give "OutA/". Existing files are
    /// overwritten.
    /// </summary>
    public static void CopyFolder(string from, string to)
    {
        if (!Directory.Exists(to))
            Directory.CreateDirectory(to);

        // 子文件夹
        foreach (string sub in Directory.GetDirectories(from))
            CopyFolder(sub, to + Path.GetFileName(sub) + "/");

        // 文件
        foreach (string file in Directory.GetFiles(from))
            File.Copy(file, to + Path.GetFileName(file), true);
    }

    /// <summary>
    /// With overWrite false, File.Copy throws an IOException when the target already exists.
    /// </summary>
    public static void CopyFile(string from, string to, bool overWrite)
    {
        File.Copy(from, to, overWrite);
    }
}
