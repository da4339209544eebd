/*
 * Defines the three file-transfer item styles and the button captions they use.
 * IFileTransfersItemText lets callers supply their own captions. DefaultFileTransfersItemText
 * returns fixed Chinese strings for save, save-as, refuse and cancel.
 */
namespace CCWin.SkinControl
{
    /// <summary>
    /// 文件传输项的样式
    /// </summary>
    public enum FileTransfersItemStyle
    {
        Send,           //发送,可取消
        Receive,        //接收,可取消
        ReadyReceive    //等待接收,可保存、另存为或拒绝
    }

    /// <summary>
    /// 文件传输项按钮上的文字
    /// </summary>
    public interface IFileTransfersItemText
    {
        string Save { get; }
        string SaveTo { get; }
        string RefuseReceive { get; }
        string CancelTransfers { get; }
    }

    /// <summary>
    /// 文件传输项按钮的默认文字
    /// </summary>
    internal class DefaultFileTransfersItemText : IFileTransfersItemText
    {
        public string Save
        {
            get { return "接收"; }
        }

        public string SaveTo
        {
            get { return "另存为"; }
        }

        public string RefuseReceive
        {
            get { return "拒绝"; }
        }

        public string CancelTransfers
        {
            get { return "取消"; }
        }
    }
}
