namespace M_Model
{
    /// <summary>
    /// 键盘(扫码枪)类型
    /// </summary>
    public enum M_KeyBoardType
    {
        IBM = 1
    }
}
