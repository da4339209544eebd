// 隐藏的字符串表与混淆器留下的初始化钩子(DESIGN §3):字符串表不含数据,每个编号都得到空字符串;钩子不做任何事。

namespace Localization
{
    internal static class ResourceLookup
    {
        internal static object D7AaofgQXX(int id)
        {
            return string.Empty;
        }
    }
}

namespace Bootstrap
{
    internal static class ResourceCache
    {
        internal static object ResourceOne { get { return string.Empty; } }
        internal static object ResourceTwo { get { return string.Empty; } }
        internal static object ResourceThree { get { return string.Empty; } }
        internal static object ResourceFour { get { return string.Empty; } }
        internal static object ResourceFive { get { return string.Empty; } }
        internal static object ResourceSix { get { return string.Empty; } }
        internal static object ResourceSeven { get { return string.Empty; } }
    }
}

namespace Bootstrap2
{
    internal static class StartupHelper
    {
        internal static void Initialize() { }
        internal static void FoBoqeDzCfXQm() { }
    }
}

namespace StartupHelper
{
    internal static class StartupHelper
    {
        internal static void Initialize() { }
        internal static void kLjw4iIsCLsZtxc4lksN0j() { }
    }
}

namespace CCWin
{
    public partial class BackEventArgs
    {
        internal static void OVfK9CJqLoxYc4YnaT8(object instance) { }
    }

    public partial class ThemeEventArgs
    {
        internal static void JlS7HcJcMo0Uvc6JuTm(object instance) { }
    }
}

namespace TextRendering
{
    partial class TextRenderingScope
    {
        internal static void InitializeInstance(object instance) { }
    }
}

namespace ResizableControlDesigners
{
    internal partial class ResizableControlDesigner
    {
        internal static void InitializeDesigner(object designer) { }
    }
}

namespace CCWin.SkinControl
{
    public partial class SkinLabel
    {
        internal static void InitializeLabel(object instance) { }
    }

    public partial class SkinTabControl
    {
        internal static void InitializeBase(object instance) { }
    }
}
