/*
 * Appends lists of ChannelModel records to a daily CSV backup file on a background loop. AddList
 * queues a list; the loop that Start launches takes one list roughly every 100 milliseconds and
 * hands it to Save, which writes the header only when the day's file does not exist yet and logs
 * any failure with the records as JSON. The columns are the public read-write properties of the
 * record type, read through one cached array so header and rows match.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NewLife.Log;
using DRARELOR.Channel.Models;

namespace DRARELOR.Channel.Client.Services
{
    public class BackUpDataService
    {
        private ConcurrentQueue<List<ChannelModel>> channelModelsQueue = new ConcurrentQueue<List<ChannelModel>>();



        /// <summary>
        /// Each call starts another endless loop on its own long-running task; nothing stops it.
        /// </summary>
        public void Start()
        {
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if (channelModelsQueue.TryDequeue(out var list))
                    {
                        Save(list);
                    }
                    Thread.Sleep(100);
                }
            }, TaskCreationOptions.LongRunning);
        }

        public void AddList(List<ChannelModel> models)
        {
            channelModelsQueue.Enqueue(models);
        }

        /// <summary>
        /// Path under the BK folder named rfid_ plus the local date as year, month and day digits,
        /// so each day starts a new file.
        /// </summary>
        public string GetFileName() => PathHelper.GetFullPath(PathHelper.CombinePath("BK", $"rfid_{DateTime.Now:yyyyMMdd}.csv"));
        /// <summary>
        /// Shared by all instances; a Save that finds it set returns at once and its list is not
        /// written.
        /// </summary>
        private static int executing = 0;
        public void Save(List<ChannelModel> models)
        {
            if (Interlocked.CompareExchange(ref executing, 1, 0) != 0)
                return;

            try
            {
                var filePath = GetFileName();

                // An existing file is taken to already hold its header, so rows are appended
                // without one.
                if (File.Exists(filePath))
                {
                    SaveCSVFile(models, filePath, false);
                }
                else
                {
                    SaveCSVFile(models, filePath, true);
                }
            }
            catch (Exception e)
            {
                XTrace.WriteLine($"备份文件操作失败:{JsonConvert.SerializeObject(models)},{e}");
            }
            finally
            {
                Interlocked.Exchange(ref executing, 0);
            }
        }



        public bool SaveCSVFile<T>(List<T> datas, string filePath, bool writeHeader) where T : class
        {
            var succ = false;
            // A null list writes nothing and returns false.
            if (datas == null)
                return succ;

            PathHelper.EnsureDirectory(filePath);

            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (var data in datas)
                {
                    StringBuilder lines = new StringBuilder();
                    PropertyInfo[] props = GetPropertyInfos<T>();

                    // The header goes in once, before the first row; an empty list skips the loop
                    // but WriteFile still creates the file, which later saves that day then treat
                    // as existing and give no header.
                    if (writeHeader)
                    {
                        writeHeader = false;

                        for (int i = 0; i < props.Length; i++)
                        {
                            PropertyInfo propertyInfo = props[i];

                            if (i > 0)
                            {
                                lines.Append(",");
                            }
                            lines.Append(propertyInfo.Name);
                        }
                        sb.AppendLine(lines.ToString());
                    }
                    var csvLine = GetCSVLine(data);
                    sb.AppendLine(csvLine.ToString());

                }
                WriteFile(filePath, sb.ToString());
                succ = true;
            }
            catch (Exception fault)
            {

                throw fault;

            }

            return succ;

        }

        public static string GetCSVLine<T>(T model)
        {
            StringBuilder lines = new StringBuilder();
            PropertyInfo[] props = GetPropertyInfos<T>();
            for (int i = 0; i < props.Length; i++)
            {
                var value = props[i].GetValue(model, null); ;
                // A value containing a comma is wrapped in double quotes, so a,b is written as
                // "a,b"; a null value leaves an empty field.
                if (value != null && value.ToString().Contains(",")) { value = "\"" + value + "\""; }

                if (i > 0)
                {
                    lines.Append(",");
                }

                lines.Append(value);
            }

            return lines.ToString();
        }

        private static void WriteFile(string fileFullName, string content)
        {
            try
            {
                // OpenOrCreate plus seeking to the end appends to an existing file; disposing the
                // writer also closes this stream.
                FileStream fs = new FileStream(fileFullName, FileMode.OpenOrCreate, FileAccess.Write);
                fs.Seek(0, SeekOrigin.End);
                //此时是追加文本
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                    sw.Write(content);
                fs.Close();  //关闭流
            }
            catch (Exception exc) { throw exc; }
        }


        static ConcurrentDictionary<Type, PropertyInfo[]> propertyCache = new ConcurrentDictionary<Type, PropertyInfo[]>();
        public static PropertyInfo[] GetPropertyInfos<T>()
        {
            // Public instance properties with both a getter and a setter, cached per type; header
            // and rows share this array, so their columns line up.
            return propertyCache.GetOrAdd(typeof(T), (type) =>
            {
                return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(e => e.CanRead && e.CanWrite).ToArray();
            });
        }


    }
}
