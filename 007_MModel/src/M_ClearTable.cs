/*
 * Holds one group of settings, each given a default in the constructor; it carries data only, with
 * no logic beyond those defaults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace M_Model
{
    public class M_ClearTable
    {
        public int Index { get; set; }
        public int TimeSpan { get; set; }
        public int Way { get; set; }
        public M_HotKey KeyGroup { get; set; }
        /// <summary>
        /// Nullable, so the default null means no location has been chosen, which is not the same
        /// as the point (0,0).
        /// </summary>
        public Point? Location {get;set;}
        public int Step { get; set; }

        public bool EnableHuitian { get; set; }

        public M_ClearTable()
        {
            this.Index = 1;
            this.TimeSpan = 100;
            this.Step = 0;
            this.Location = null;
            this.Way = 0;

            // Starts with no modifier and no key, so no key combination is bound until one is
            // assigned.
            this.KeyGroup = new M_HotKey()
            {
                KeyModifier = KeyModifiers.None,
                Key = Keys.None
            };
            this.EnableHuitian = true;
        }
    }
}
