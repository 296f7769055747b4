/*
 * Wraps an ImpinjReader so a caller can connect and configure it, start and stop inventory, and
 * close it. Each tag report reaches the caller as a hex EPC string through delegateGetRfidEven.
 * OpenIPJ must run first: it connects, attaches OnTagsReported, and turns RMode, SMode and
 * Antennas into reader settings. OpenIPJ, StartRead, StopRead and CloseDevice report failure by
 * returning false instead of throwing.
 */
using System;
using System.Collections.Generic;
using Impinj.OctaneSdk;

namespace UHFReaderDLL
{
    public delegate void delegateGetRfid(string rfid);
    public class UhfReader
    {
        /// <summary>
        /// 读取EPC的事件
        /// </summary>
        public event delegateGetRfid delegateGetRfidEven;
        /// <summary>
        /// 读卡模式
        /// </summary>
        public uhfReadMode RMode { get; set; }
        /// <summary>
        /// 寻卡模式
        /// </summary>
        public uhfSerchMode SMode { get; set; }
        /// <summary>
        /// 天线端口及其发射功率
        /// </summary>
        public Dictionary<UInt16, double> Antennas { get; set; }



        /// <summary>
        /// One reader instance for the whole life of this object; CloseDevice disconnects it but
        /// does not replace it.
        /// </summary>
        private ImpinjReader reader = new ImpinjReader();

        public UhfReader()
        {
            RMode = uhfReadMode.AutoSet_Custom;//default自动配置读卡方式
            SMode = uhfSerchMode.Single_Target_Inventory; //连续读取卡片
        }

        /// <summary>
        /// 初始化函数
        /// </summary>
        public UhfReader(uhfReadMode rs, uhfSerchMode ss, Dictionary<UInt16, double> ants)
        {
            RMode = uhfReadMode.AutoSet_Custom;//default自动配置读卡方式
            SMode = uhfSerchMode.Single_Target_Inventory; //连续读取卡片
            RMode = rs;
            SMode = ss;
            Antennas = ants;
        }

        private void OnTagsReported(ImpinjReader reader, TagReport report)
        {
            // Only the EPC of the first tag in each report is raised, as a hex string, and the ?.
            // skips the call when nothing is subscribed.
            delegateGetRfidEven?.Invoke(report.Tags[0].Epc.ToHexString());
        }

        /// <summary>
        ///  连接读写器
        /// </summary>
        /// <param name="readerName">读写器IP</param>
        /// <returns></returns>
        public bool OpenIPJ(string readerName,ref string errorMsg)
        {
            try
            {
                reader.Connect(readerName);
                //订阅事件TagsReported,响应卡片
                reader.TagsReported -= new ImpinjReader.TagsReportedHandler(OnTagsReported);
                reader.TagsReported +=
                    new ImpinjReader.TagsReportedHandler(OnTagsReported);
                // Starts from the reader's default settings, so only the fields set below differ
                // from the defaults.
                Settings settings = reader.QueryDefaultSettings();
                
                //Report Configuration  配置卡片数据读取格式
                settings.Report.IncludeAntennaPortNumber = true;
                settings.Report.IncludePcBits = true;
                //设置读卡器工作模式
                settings.ReaderMode = (ReaderMode)RMode;

                // All ports are disabled first, so only the ports that are keys in Antennas end up
                // enabled. The ReaderMode and SearchMode casts convert by underlying number, so
                // each uhfReadMode and uhfSerchMode value must equal the numeric value of the
                // intended Octane member.
                settings.Antennas.DisableAll();
                //设置寻卡方式
                settings.SearchMode = (SearchMode)SMode;

                // Each key is an antenna port number and each value is that port's transmit power
                // in dBm. For example, {1: 30.0, 2: 25.5} enables ports 1 and 2 at those powers
                // and leaves every other port off.
                foreach (var antennaconfigIndex in Antennas)
                {
                    settings.Antennas.GetAntenna(antennaconfigIndex.Key).IsEnabled = true;//使能性
                    settings.Antennas.GetAntenna(antennaconfigIndex.Key).MaxRxSensitivity = true;//读取灵敏度
                    settings.Antennas.GetAntenna(antennaconfigIndex.Key).RxSensitivityInDbm = -80;//读卡灵敏度
                     settings.Antennas.GetAntenna(antennaconfigIndex.Key).TxPowerInDbm = antennaconfigIndex.Value;   //每个天线的读取功率
                }

                // Fixed values that the constructors cannot change: session 0 and an estimated
                // population of 30 tags.
                settings.Session = 0;
                settings.TagPopulationEstimate = 30;

                reader.ApplySettings(settings);
                //保存配置
                reader.SaveSettings();
                // The event handler stays attached even when a later step fails; calling this
                // again removes it before adding it, so it is never attached twice.
                return true;
            }
            catch (OctaneSdkException ex)
            {
                // Both handlers copy the message into errorMsg and print it to the console; only
                // the printed prefix differs.
                errorMsg = ex.Message;
                Console.WriteLine("Failure: " + ex.Message);
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                Console.WriteLine("Error:\n" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// 启动连续读取EPc
        /// </summary>
        public  bool StartRead()
        {
            try
            {
                reader.Start();
                return true;
            }
            catch
            {
              return false;
            }
            
        }
        /// <summary>
        /// 停止读取EPC
        /// </summary>
        public bool StopRead()
        {
            try
            {
                reader.Stop();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 关闭读写器
        /// </summary>
        public bool CloseDevice()
        {
            try
            {
                // IsConnected is checked first, so closing an instance that was never opened still
                // returns true.
                if (reader!=null && reader.IsConnected)
                {
                    reader.TagsReported -= new ImpinjReader.TagsReportedHandler(OnTagsReported);//释放事件
                    // A second, live status query decides whether Stop and Disconnect are
                    // attempted.
                    ConnectionStatus cs = reader.QueryStatus();//查询状态
                    if (cs.IsConnected)
                    {
                        reader.Stop();
                        reader.Disconnect();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
