using System.Drawing;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// ProfessionalToolStripRendererEx 的颜色表:Base* 用于工具栏/菜单栏本身的项,其余用于下拉菜单。
    /// </summary>
    public class ToolStripColorTable
    {
        #region 下拉菜单
        public Color Back { get; set; } = Color.White;                                    //下拉菜单底色
        public Color DropDownImageSeparator { get; set; } = Color.FromArgb(120, 160, 200); //下拉菜单边框
        public int BackRadius { get; set; } = 4;
        public RoundStyle RadiusStyle { get; set; } = RoundStyle.All;
        public Color TitleColor { get; set; } = Color.FromArgb(210, 230, 248);             //图标列底色
        public bool TitleAnamorphosis { get; set; } = true;                               //图标列是否渐变
        public int TitleRadius { get; set; } = 4;
        public RoundStyle TitleRadiusStyle { get; set; } = RoundStyle.All;
        public Color ItemHover { get; set; } = Color.FromArgb(150, 200, 240);
        public Color ItemPressed { get; set; } = Color.FromArgb(100, 165, 220);
        public Color ItemBorder { get; set; } = Color.FromArgb(80, 140, 200);
        public bool ItemBorderShow { get; set; } = true;
        public bool ItemAnamorphosis { get; set; } = true;                                //菜单项是否渐变
        public int ItemRadius { get; set; } = 4;
        public RoundStyle ItemRadiusStyle { get; set; } = RoundStyle.All;
        public Color Fore { get; set; } = Color.Black;
        public Color HoverFore { get; set; } = Color.White;
        public Color Arrow { get; set; } = Color.FromArgb(40, 60, 90);
        #endregion

        #region 工具栏、菜单栏
        public Color Base { get; set; } = Color.FromArgb(105, 170, 230);                  //工具栏底色
        public Color BaseFore { get; set; } = Color.Black;
        public Color BaseHoverFore { get; set; } = Color.White;
        public bool SkinAllColor { get; set; } = true;                                    //是否用本表的文字颜色
        public bool BaseForeAnamorphosis { get; set; }                                    //工具栏文字是否发光
        public Color BaseForeAnamorphosisColor { get; set; } = Color.White;
        public int BaseForeAnamorphosisBorder { get; set; } = 4;
        public Point BaseForeOffset { get; set; } = Point.Empty;
        public Color BaseItemHover { get; set; } = Color.FromArgb(160, 210, 245);
        public Color BaseItemPressed { get; set; } = Color.FromArgb(90, 150, 210);
        public Color BaseItemBorder { get; set; } = Color.FromArgb(60, 120, 190);
        public Color BaseItemSplitter { get; set; } = Color.FromArgb(60, 120, 190);
        public bool BaseItemBorderShow { get; set; } = true;
        public bool BaseItemAnamorphosis { get; set; } = true;
        public int BaseItemRadius { get; set; } = 4;
        public RoundStyle BaseItemRadiusStyle { get; set; } = RoundStyle.All;
        public Image BaseItemNorml { get; set; }                                          //项的九宫格图片,为空时画渐变
        public Image BaseItemMouse { get; set; }
        public Image BaseItemDown { get; set; }
        public Rectangle BackRectangle { get; set; } = new Rectangle(4, 4, 4, 4);         //九宫格的左、上、右、下边距
        #endregion
    }
}
