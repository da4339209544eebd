/*
 * A scrolling panel that stacks file-transfer item controls top to bottom and lets callers add,
 * find and remove them by name or by predicate. Every item shares the panel's text provider, which
 * is created on first use and pushed to each existing item whenever it is replaced.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
	public partial class SkinFileTansfersContainer : Panel
	{
		private IFileTransfersItemText fileTransfersItemText;

		public SkinFileTansfersContainer()
		{
			this.InitializeComponent();
			this.AutoScroll = true;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFileTransfersItemText FileTransfersItemText
		{
			get
			{
				// Lazily creates the default provider, so reading this never returns null, even
				// after null is assigned.
				if (fileTransfersItemText == null)
				{
					fileTransfersItemText = new DefaultFileTransfersItemText();
				}
				return fileTransfersItemText;
			}
			set
			{
				fileTransfersItemText = value;
				// Existing items receive the new provider here; later items get it in AddItem.
				foreach (SkinFileTransfersItem skinFileTransfersItem in base.Controls)
				{
					skinFileTransfersItem.FileTransfersText = fileTransfersItemText;
				}
			}
		}

		public SkinFileTransfersItem AddItem(string text, string fileName, Image image, long fileSize, FileTransfersItemStyle style)
		{
			SkinFileTransfersItem item = new SkinFileTransfersItem();
			item.Text = text;
			item.FileName = fileName;
			item.Image = image;
			item.FileSize = fileSize;
			item.Style = style;
			item.FileTransfersText = FileTransfersItemText;
			item.Dock = DockStyle.Top;
			base.SuspendLayout();
			base.Controls.Add(item);
			// With top docking, the front-most control docks last, so BringToFront places the
			// newest item below the existing ones.
			item.BringToFront();
			// Layout is suspended across the add and resumed with an immediate layout pass, so
			// AutoScroll can recompute the scroll range for the new item.
			this.ResumeLayout(true);
			return item;
		}

		public SkinFileTransfersItem AddItem(string name, string text, string fileName, Image image, long fileSize, FileTransfersItemStyle style)
		{
			SkinFileTransfersItem item = new SkinFileTransfersItem();
			item.Name = name;
			item.Text = text;
			item.FileName = fileName;
			item.Image = image;
			item.FileSize = fileSize;
			item.Style = style;
			item.FileTransfersText = FileTransfersItemText;
			item.Dock = DockStyle.Top;
			base.SuspendLayout();
			base.Controls.Add(item);
			item.BringToFront();
			this.ResumeLayout(true);
			return item;
		}

		public void RemoveItem(SkinFileTransfersItem item)
		{
			base.Controls.Remove(item);
		}

		public void RemoveItem(string name)
		{
			base.Controls.RemoveByKey(name);
		}

		public void RemoveItem(Predicate<SkinFileTransfersItem> match)
		{
			SkinFileTransfersItem skinFileTransfersItem = null;
			// Only the first matching item is removed.
			foreach (SkinFileTransfersItem item in base.Controls)
			{
				if (match(item))
				{
					skinFileTransfersItem = item;
					break;
				}
			}
			base.Controls.Remove(skinFileTransfersItem);
		}

		public SkinFileTransfersItem Search(string name)
		{
			// Returns null when no control has that key or the match is not an item.
			return base.Controls[name] as SkinFileTransfersItem;
		}

		public SkinFileTransfersItem Search(Predicate<SkinFileTransfersItem> match)
		{
			foreach (SkinFileTransfersItem item in base.Controls)
			{
				if (match(item))
				{
					return item;
				}
			}
			return null;
		}
	}
}
