/*
 * File utilities for the editor. They write a designer report file built from an embedded
 * template, copy a chosen file into a folder without overwriting, create folders and delete files.
 * Failures the user can act on are shown in a message box and reported back through the return
 * value instead of being thrown.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;

namespace ActiveReportsViewerCommand.Controls
{
    public static class FileHelper
    {
        private const string EMPTY_TEMPLATE = "ActiveReportsViewerCommand.Templates.EmptyTemplate.rdlx-json";
        private const string EMPTY_TEMPLATE_FIXED = "ActiveReportsViewerCommand.Templates.EmptyTemplateFixed.rdlx-json";

        /// <summary>
        /// Loads the embedded template, either fixed-page or plain. It replaces the template's
        /// DataSources, DataSets and ReportParameters with the given arrays, which Json.NET
        /// serializes. It then writes the result to a new temp file and returns that file's path.
        /// </summary>
        public static string GetFrontEndDesignerFile(DataSource[] dataSources, DataSet[] dataSets, ReportParameter[] reportParameters, bool isFixedPage)
        {
            string templateFile = isFixedPage ? EMPTY_TEMPLATE_FIXED : EMPTY_TEMPLATE;

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(templateFile))
            using (var sr = new StreamReader(stream))
            {
                var jsonObj = JObject.Parse(sr.ReadToEnd());
                jsonObj["DataSources"] = JArray.FromObject(dataSources);
                jsonObj["DataSets"] = JArray.FromObject(dataSets);
                jsonObj["ReportParameters"] = JArray.FromObject(reportParameters);

                string tempFileName = Path.GetTempFileName();
                // GetTempFileName creates an empty .tmp file. Only its unique name is reused, with
                // the extension changed, so the empty file is deleted before the report is
                // written.
                string fileName = Path.ChangeExtension(tempFileName, ".rdlx-json");
                File.Delete(tempFileName);
                File.WriteAllText(fileName, jsonObj.ToString());

                return fileName;
            }
        }

        /// <summary>
        /// Returns (true, the name used) on success. It returns (false, empty) if the name has
        /// invalid characters or a file with that name already exists; an existing file is never
        /// overwritten. The name defaults to the source file's name.
        /// </summary>
        public static (bool, string) CopyFileToPluginFolder(string targetFileFolder, string sourceFilePath, string targetFileName = null)
        {
            targetFileName = targetFileName ?? Path.GetFileName(sourceFilePath);

            //检查文件名合法性
            if (Path.GetInvalidFileNameChars().Any(v => targetFileName.Contains(v)))
            {
                MessageBox.Show("文件名不合法，请重新输入。", "提示");
                return (false, string.Empty);
            }

            EnsureExistFolder(targetFileFolder);

            string targetFile = Path.Combine(targetFileFolder, targetFileName);
            if (File.Exists(targetFile))
            {
                MessageBox.Show("文件已存在，请检查资源文件夹，或重新操作。", "提示");
                return (false, string.Empty);
            }

            File.Copy(sourceFilePath, targetFile);
            return (true, targetFileName);
        }

        public static void EnsureExistFolder(string path)
        {
            // A null or empty path is ignored, not created.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// A file that does not exist counts as deleted and returns true. Any exception is shown to
        /// the user and returns false instead of being thrown.
        /// </summary>
        public static bool TryDeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("删除本地文件失败，错误信息：\r\n" + ex.Message, "提示");
                return false;
            }

            return true;
        }
    }
}
