/*
 * Reads a money amount from a window's text on a background thread and passes each result to
 * subscribers of RecognizeEvent. StartService starts one polling thread that reads every
 * FormTimeRead milliseconds. A good amount goes straight to the handlers, and after more than five
 * failed reads in a row zero is reported instead. StopService sets a flag and aborts the thread.
 * FindText uses the same WindowText instance to search a window for controls. The handler field is
 * shared between the event accessors and the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Helper;
using GlobalParams;
using CommonHelper;
using System.Threading;
using M_Model;

namespace RecognizeMoney
{
    public class HelpFormTwo : IMoney
    {
        private Thread workThread;
        private bool isStopped;
        private bool isStarted;
        private WindowText windowText;
        private RecognizeHandle recognizeHandler;

        /// <summary>
        /// 启动服务 
        /// </summary>
        public void StartService()
        {
            // The closure captures this value, so the first read happens only after one full
            // interval has passed since StartService.
            int lastTime = System.Environment.TickCount;
            isStarted = true;
            isStopped = false;
            // If a thread already exists, a repeat call only resets the flags and keeps the
            // running loop.
            if (workThread != null)
                return;
            workThread = new Thread(() =>
            {
                int times = 0;
                while (true)
                {
                    if (isStopped)
                        return;
                    // Example: with FormTimeRead 100 and lastTime 1000, a read happens once
                    // TickCount reaches 1100. Until then the loop sleeps 2 ms per pass.
                    if (lastTime + GlobalParams.GlobalStatic.FormTimeRead <= System.Environment.TickCount)
                    {
                        lastTime = System.Environment.TickCount;
                        try
                        {
                            times++;
                            decimal _money;
                            bool bResult = windowText.read(out _money);
                            // A MinValue amount counts as a failed read even when read returned
                            // true.
                            if (_money == decimal.MinValue)
                                bResult = false;
                            if (bResult)
                            {
                                times = 0;
                                if (recognizeHandler != null)
                                    recognizeHandler(_money, this);
                            }
                            else
                            {//有时读数第一次不会成功，因此这里我们读多次，如果最后还是没有结果的话，我们才认为真实读数失败了
                                // times counts attempts since the last success. The sixth failure
                                // reports zero and resets the counter, so zero is reported at most
                                // once per six failures.
                                if (times > 5)
                                {
                                    times = 0;
                                    if (recognizeHandler != null)
                                        recognizeHandler(0, this);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // times was already incremented, so a read that throws also counts
                            // towards the failure limit.
                            LogFileHelper.LoggerManagerHelp.AddError(GlobalStatic.FileMapCenter[(int)FileMap.HelpFormTwoError], ex);
                        }
                    }
                    else
                        System.Threading.Thread.Sleep(2);
                }
            });
            workThread.Priority = ThreadPriority.Highest;
            workThread.IsBackground = true;
            workThread.Start();
        }
        /// <summary>
        /// 停止服务
        /// </summary>
        public void StopService()
        {
            // The flag is set before the abort, so the loop still exits at its next check if the
            // abort throws, since that exception is ignored.
            isStopped = true;
            try
            {
                if (workThread != null)
                    workThread.Abort();
            }
            catch
            {
            }
            // Clearing the field lets the next StartService create a new thread.
            workThread = null;
        }
        /// <summary>
        /// 如果有一些控件需要保存到数据库中，则这里是用来对应保存控件需要，一般来说这里不会有什么作用
        /// </summary>
        /// <param name="_selected"></param>
        /// <returns></returns>
        public bool SaveConfig(object _selected)
        {
            return true;
        }
        /// <summary>
        /// 如果有两个或者两个以上的查找(找印刷编号位置和找相关金额位置),否则只有一个那么就返回True
        /// 返回 true 表示找到正确的位置 结果放在list里边
        /// 返回 flase 表示没有找到
        /// </summary>
        /// <param name="_obj"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool FindText(object _obj, out System.Collections.Generic.List<object> list)
        {
            try
            {
                // Objects of any other type fall through and return false with a null list.
                if (_obj is M_WindowText)
                {
                    list = new System.Collections.Generic.List<object>();
                    windowText.search(((M_WindowText)_obj).FindText, ((M_WindowText)_obj).ExtendedOr, ((M_WindowText)_obj).WindHandle);
                    // The list receives the contents of search_control as they stand after this
                    // search.
                    list.AddRange(windowText.search_control.ToArray());
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddError(GlobalStatic.FileMapCenter[(int)FileMap.HelpFormTwoError], ex);
            }
            list = null;
            return false;
        }
        /// <summary>
        /// 事件，当界面发生识别的时候触发该事
        /// </summary>
        public event RecognizeHandle RecognizeEvent
        {
            add
            {
                RecognizeHandle initialHandle;
                RecognizeHandle combinedHandle;
                // This compare-and-swap loop retries whenever another thread changed the field
                // between the read and the exchange, so a concurrent subscription is not lost.
                do
                {
                    initialHandle = recognizeHandler;
                    combinedHandle = (RecognizeHandle)Delegate.Combine(initialHandle, value);
                }
                while (System.Threading.Interlocked.CompareExchange<RecognizeHandle>(ref recognizeHandler, combinedHandle, initialHandle) != initialHandle);
            }
            remove
            {
                RecognizeHandle initialHandle;
                RecognizeHandle removedHandle;
                do
                {
                    initialHandle = recognizeHandler;
                    removedHandle = (RecognizeHandle)Delegate.Remove(initialHandle, value);
                }
                while (System.Threading.Interlocked.CompareExchange<RecognizeHandle>(ref recognizeHandler, removedHandle, initialHandle) != initialHandle);
            }
        }
        public HelpFormTwo()
        {
            // Polling and FindText share this one instance.
            windowText = new WindowText();
        }
    }
}
