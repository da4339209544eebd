using CommonHelper;
using GlobalParams;
using M_Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace RecognizeMoney
{
	/// <summary>
	/// OCR识别
	/// </summary>
    public class HelperOCR : IMoney
    {
        static HelperOCR()
        {
			syncObject = new object();
        }

        public HelperOCR()
        {
            X = 24;
            Y = 861;
            Height = 71;
            Width = 119;
            keyWords = new List<object>();
            resultBuffer = IntPtr.Zero;
            MillSecond = 1000;//1s
        }

        #region 属性,定位,时间间隔
        /// <summary>
		/// 高度
		/// </summary>
		public int Height { get; set; }

		/// <summary>
		/// 宽度
		/// </summary>
		public int Width { get; set; }

		/// <summary>
		/// Y坐标
		/// </summary>
		public int Y { get; set; }

		/// <summary>
		/// X坐标
		/// </summary>
		public int X { get; set; }

		/// <summary>
		/// 截取时间间隔
		/// </summary>
		public int MillSecond { get; set; }
        #endregion

        #region 事件
        public event RecognizeHandle RecognizeEvent;
        #endregion

        #region 识号
        /// <summary>
		/// 开始服务
		/// </summary>
		public void StartService()
		{
			InitOCR();
			int startTime = Environment.TickCount;
			ActivateFlag = true;
			bStop = false;
			thRunning = new Thread(delegate ()
			{
				int _failCount = 0;
				decimal _money;
				while (true)
				{
					int _millSec = GlobalStatic.OCRMillSecond;
					X = GlobalStatic.OCRX;
					Y = GlobalStatic.OCRY;
					Width = GlobalStatic.OCRWidth;
					Height = GlobalStatic.OCRHeight;
					Debugger.Log(0, "OCRResult", "X=" + X + "," + "Y=" + Y + "W=" + Width + "H=" + Height);

					if (bStop)
						return;

					if (Environment.TickCount - startTime > _millSec)
					{
						bool _recognized = RecoginzeMoney(X, Y, Width, Height, out _money);
						//重置开始时间
						startTime = Environment.TickCount;
						if (_money == -1)
							_recognized = false;
						_failCount++;
						if (_recognized)
						{
							_failCount = 0;
							if (RecognizeEvent != null)
							{
								RecognizeEvent(_money, this);
							}
						}
						else if (_failCount > 3)
						{
							_failCount = 0;
							if (RecognizeEvent != null)
							{
								RecognizeEvent(0, this);
							}
						}
					}
					else
					{
						Thread.Sleep(2);
					}
				}
			});
			thRunning.Priority = ThreadPriority.Highest;
			thRunning.Start();
		}

		/// <summary>
		/// 初始化OCR工作目录
		/// </summary>
		private void InitOCR()
		{
			string _path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OCR_DIR"), "OCR_SUBDIR");
			Directory.SetCurrentDirectory(_path);
		}

		/// <summary>
		/// 识别方法
		/// </summary>
		/// <param name="_X"></param>
		/// <param name="_Y"></param>
		/// <param name="_Width"></param>
		/// <param name="_Height"></param>
		/// <param name="_money"></param>
		/// <returns></returns>
		public bool RecoginzeMoney(int _X, int _Y, int _Width, int _Height, out decimal _money)
		{
			//锁定
			lock (syncObject)
			{
				_money = 0;
				try
				{
					if (resultBuffer == IntPtr.Zero)
					{
						//初始化分配256个内存大小
						resultBuffer = Marshal.AllocHGlobal(256);
					}
					//初始化,必须要放在上面，否则OCR识别对数据无效
					InitOCR();
					// (x,y,w,h)
					int _ret = OCRAPI.DoScreenOcrNew(_X, _Y, _Width, _Height, resultBuffer, 256, null, false);
					//识别成功
					if (_ret == 1)
					{
						_money = Marshal.PtrToStringAnsi(resultBuffer).ToDecimal(-1);
						return true;
					}
					//否则释放内存
					else
					{
						//清空内存
						Marshal.FreeHGlobal(resultBuffer);
						resultBuffer = IntPtr.Zero;
					}
				}
				catch (Exception ex)
				{
					LogFileHelper.LoggerManagerHelp.AddFatal("", ex);
				}
			}
			return false;
		}

		/// <summary>
		/// 停止服务
		/// </summary>
		public void StopService()
		{
			bStop = true;
			try
			{
				if (thRunning != null)
				{
					thRunning.Abort();
					thRunning = null;
				}
			}
			catch (Exception ex)
			{
				LogFileHelper.LoggerManagerHelp.AddInfo("", ex);
			}

			if (ActivateFlag)
			{
				Thread.Sleep(100);
			}

			//释放OCR
			OCRAPI.ReleaseOcrNew();
		}
		#endregion

		#region 配置文件关键词
		/// <summary>
		/// 查找关键词
		/// </summary>
		/// <param name="_obj"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public bool FindText(object _obj, out List<Object> list)
		{
			list = new List<object>();
			if (_obj is M_OCRRecognize)
			{
				keyWords.Clear();
				keyWords.Add(_obj);
				list.Add(_obj);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 保存配置
		/// </summary>
		/// <param name="_selected"></param>
		public bool SaveConfig(object _selected)
		{
			if (_selected == null)
				return false;
			if (!(_selected is M_OCRRecognize))
				return false;

			ConfigInfo.SetSetUpIni(BaseParam.OCRRecognize, (int)M_RecoginzeMoneyType.OCR);
			M_OCRRecognize _ocrConfig = _selected as M_OCRRecognize;
			ConfigInfo.SetSetUpIni(BaseParam.OCRMillSecond, _ocrConfig.MillSecond + "");
			ConfigInfo.SetSetUpIni(BaseParam.OCRX, _ocrConfig.X + "");
			ConfigInfo.SetSetUpIni(BaseParam.OCRY, _ocrConfig.Y + "");
			ConfigInfo.SetSetUpIni(BaseParam.OCRWidth, _ocrConfig.Width + "");
			ConfigInfo.SetSetUpIni(BaseParam.OCRHeight, _ocrConfig.Height + "");
			return true;
		}
		#endregion
		#region 字段
		//锁定资源
		private static object syncObject;
		//OCR激活标志
		private bool ActivateFlag = false;
		private bool bStop = false;
		private IntPtr resultBuffer;
		private Thread thRunning;
		private List<Object> keyWords;
		#endregion
	}
}
