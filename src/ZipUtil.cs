/*
 * Writes zip archives with SharpZipLib from one file, a list of files or a folder tree, and from a
 * folder with System.IO.Compression. Each stream-based method creates the archive, sets level 6 or
 * the given level, then for each file adds an entry and copies the bytes in blocks until the file
 * length is reached. The async variants run that work on the thread pool, log a failure and
 * rethrow it. ZipFolder returns an error message instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading.Tasks;


namespace QuavoRia
{
    class ZipUtil
    {
        /// <summary>
        /// The archive holds one entry named after the source file, without its folder path.
        /// </summary>
        public static void ZipFile(string sourceFile, string zipedFile, int blockSize = 1024, int compressionLevel = 6)
        {
            if (!File.Exists(sourceFile))
            {
                throw new FileNotFoundException("The specified file " + sourceFile + " could not be found.");
            }
            string fileName = Path.GetFileName(sourceFile);
            using FileStream fs = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
            using ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipedFile));
            ZipEntry entry = new ZipEntry(fileName);
            entry.IsUnicodeText = true;
            zipStream.PutNextEntry(entry);
            // The level is set after PutNextEntry, so it applies from this entry's data onward.
            zipStream.SetLevel(compressionLevel);
            byte[] buffer = new byte[blockSize];
            // The first block is written before the loop; the loop then reads until the count
            // reaches the file length. Example: 2500 bytes with a 1024 block gives reads of 1024,
            // 1024 and 452.
            long size = fs.Read(buffer, 0, buffer.Length);
            zipStream.Write(buffer, 0, (int)size);
            try
            {
                while (size < fs.Length)
                {
                    int sizeRead = fs.Read(buffer, 0, buffer.Length);
                    zipStream.Write(buffer, 0, sizeRead);
                    size += sizeRead;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            zipStream.Finish();
            zipStream.Close();
            fs.Close();
        }

        /// <summary>
        /// Each file is read whole into memory before being written, so memory use grows with the
        /// largest file.
        /// </summary>
        public static void ZipFiles(string zipfile, string[] filenames, string password = "")
        {
            using ZipOutputStream s = new ZipOutputStream(File.Create(zipfile));
            s.SetLevel(6);
            // A non-empty password protects the archive with the Base64 MD5 of that text, so that
            // hash string, not the typed password, is what opens the archive.
            if (password != "")
            {             
               s.Password = Md5Help.Hash(password);
            }
          
            foreach (var file in filenames)
            {
                using FileStream fs = File.OpenRead(file);
                byte[] data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                // Entries take only the file name, so files from different folders keep no
                // directory structure.
                ZipEntry entry = new ZipEntry(Path.GetFileName(file));

                //增加对中文文件名的支持

                entry.IsUnicodeText = true;

                entry.DateTime = DateTime.Now;
                // The size is set before PutNextEntry so the entry header carries it.
                entry.Size = fs.Length;
                fs.Close();
                s.PutNextEntry(entry);
              
                s.Write(data, 0, data.Length);
            }
            s.Finish();
            s.Close();
        }

        /// <summary>
        /// A failure is written to the console and rethrown, so the returned task faults and a
        /// caller that awaits it learns the archive is incomplete.
        /// </summary>
        public static async Task ZipFilesAsync(string zipfile, string[] filenames)
        {
            // The zipping runs on a thread-pool thread; awaiting the task waits for it and
            // surfaces any exception.
            await Task.Run(() =>
           {
               ZipOutputStream s = null;
               try
               {
                   //创建指定压缩文件
                   s = new ZipOutputStream(File.Create(zipfile));
                   s.SetLevel(6);
                   //压缩文件集合
                   foreach (var file in filenames)
                   {
                       //读取文件
                       using FileStream fs = File.OpenRead(file);
                       //创建实例
                       ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                       //赋值参数
                       entry.IsUnicodeText = true;
                       entry.DateTime = DateTime.Now;
                       entry.Size = fs.Length;
                       s.PutNextEntry(entry);

                       int sizeRead = 0;
                       long blockSize = 1024 * 50;
                       long fileLen = fs.Length;
                       // Files above 1 GB get a 1 GB buffer, otherwise 50 KB.
                       if (fileLen > (1024 * 1024 * 1024))
                       {
                           blockSize = 1024 * 1024 * 1024;
                       }
                       byte[] buffer = new byte[blockSize];
                       // fileLen is reused here as a running count of bytes written, compared
                       // against the file length in the loop.
                       fileLen = fs.Read(buffer, 0, buffer.Length);
                       s.Write(buffer, 0, (int)fileLen);
                       while (fileLen < fs.Length)
                       {
                           sizeRead = fs.Read(buffer, 0, buffer.Length);
                           s.Write(buffer, 0, sizeRead);
                           fileLen += sizeRead;
                       }

                       // Flushing after each file pushes its compressed data to the archive file
                       // before the next entry starts.
                       s.Flush();
                       fs.Close();
                   }
               }
               catch (Exception ex)
               {
                   Console.WriteLine("异步压缩文件出错：" + ex.Message);
                   throw;
               }
               finally
               {
                   //结束压缩
                   if (s != null)
                   {
                       // Finish and Close run in finally, so the archive stream is closed whether
                       // the loop completes or throws.
                       s.Finish();
                   }
                   //关闭流
                   if (s != null)
                   {
                       s.Close();
                   }
               }
           });
        }

        //文件夹压缩
        public static async Task ZipFolderAsync(string zipfile, string sourceFolder, string[] filenames)
        {
            // The folder is passed both as the source and as the root that CompressFolder strips
            // from each path, so entry names are relative to it.
            await Task.Run(() =>
            {
                ZipOutputStream s = null;
                try
                {
                    //创建指定压缩文件
                    s = new ZipOutputStream(File.Create(zipfile));
                    //指定压缩级别
                    s.SetLevel(6);
                    //按文件夹压缩
                    CompressFolder(sourceFolder, s, sourceFolder);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("异步压缩文件出错：" + ex.Message);
                    throw;
                }
                finally
                {
                    //结束压缩
                    if (s != null)
                    {
                        s.Finish();
                    }
                    //关闭流
                    if (s != null)
                    {
                        s.Close();
                    }
                }
            });
        }

        //文件夹压缩
        public static void CompressFolder(string source, ZipOutputStream s, string parentPath)
        {
            // Subfolders are handled by recursion with parentPath unchanged, so nested files keep
            // their path below the original root. An empty folder adds no entry.
            string[] filenames = Directory.GetFileSystemEntries(source);
            foreach (string file in filenames)
            {
                if (Directory.Exists(file))  //目录
                {
                    CompressFolder(file, s, parentPath);
                }
                else        //文件
                {
                    using (FileStream fs = File.OpenRead(file))
                    {
                        // Entry name is the path below parentPath with '/' separators, e.g.
                        // C:\out\a\b.json under C:\out gives a/b.json.
                        ZipEntry entry = new ZipEntry(ZipEntry.CleanName(file.Substring(parentPath.Length)));
                        entry.IsUnicodeText = true;
                        entry.DateTime = DateTime.Now;
                        entry.Size = fs.Length;
                        s.PutNextEntry(entry);
                        int sizeRead = 0;
                        // Same block choice as in ZipFilesAsync: 50 KB normally, 1 GB for files
                        // above 1 GB.
                        long blockSize = 1024 * 50;
                        long fileLen = fs.Length;
                        if (fileLen > (1024 * 1024 * 1024))
                        {
                            blockSize = 1024 * 1024 * 1024;
                        }
                        byte[] buffer = new byte[blockSize];
                        fileLen = fs.Read(buffer, 0, buffer.Length);
                        s.Write(buffer, 0, (int)fileLen);
                        while (fileLen < fs.Length)
                        {
                            sizeRead = fs.Read(buffer, 0, buffer.Length);
                            s.Write(buffer, 0, sizeRead);
                            fileLen += sizeRead;
                        }
                        s.Flush();
                        fs.Close();
                    }
                }
            }
        }

        //实现方式二：System.IO.Compression
        /// <param name="sourceFolder">要压缩的文件或文件夹</param>
        /// <param name="zipFile">输出的压缩包</param>
        public static string ZipFolder(string sourceFolder, string zipFile)
        {
            // An empty result means success; any other value is a message describing why no
            // archive was written or what failed.
            string result = "";
            try
            {
                if (!Directory.Exists(sourceFolder))
                {
                    return result = "压缩文件夹不存在";
                }
                DirectoryInfo directory = new DirectoryInfo(sourceFolder);
                FileInfo[] fileList = directory.GetFiles();
                // With no files at the top level, the files of every subfolder, at any depth, are
                // counted.
                if (fileList.Length == 0)
                {
                    DirectoryInfo[] subDirectoryInfos = directory.GetDirectories();
                    if (subDirectoryInfos.Length > 0)
                    {
                        // AllDirectories is used only when the top level is empty; otherwise just
                        // the top-level files are counted.
                        fileList = directory.GetFiles("*", SearchOption.AllDirectories);
                    }
                }
                if (fileList.Length == 0)
                {
                    return result = "待压缩文件为空";
                }
                // CreateFromDirectory throws if zipFile already exists; the catch turns that, like
                // any other failure, into the returned message.
                System.IO.Compression.ZipFile.CreateFromDirectory(sourceFolder, zipFile);

            }
            catch (Exception ex)
            {
                result += "压缩出错：" + ex.Message;
            }
            return result;
        }


        public class Md5Help
        {
            /// <summary>
            /// The 16-byte MD5 digest of the UTF-8 bytes is returned as a 24-character Base64
            /// string.
            /// </summary>
            public static string Hash(string str)
            {
                MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
                byte[] hash = provider.ComputeHash(Encoding.UTF8.GetBytes(str));
                return Convert.ToBase64String(hash);
            }
        }
    }
    
}
