using System;
using System.Collections;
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
				if (fileTransfersItemText == null)
				{
					fileTransfersItemText = new DefaultFileTransfersItemText();
				}
				return fileTransfersItemText;
			}
			set
			{
				fileTransfersItemText = value;
				IEnumerator enumerator = base.Controls.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						SkinFileTransfersItem skinFileTransfersItem = (SkinFileTransfersItem)enumerator.Current;
						skinFileTransfersItem.FileTransfersText = fileTransfersItemText;
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
		}

		public SkinFileTransfersItem AddItem(string text, string fileName, Image image, long fileSize, FileTransfersItemStyle style)
		{
			SkinFileTransfersItem value = new SkinFileTransfersItem();
			value.Text = text;
			value.FileName = fileName;
			value.Image = image;
			value.FileSize = fileSize;
			value.Style = style;
			value.FileTransfersText = FileTransfersItemText;
			value.Dock = DockStyle.Top;
			base.SuspendLayout();
			base.Controls.Add(value);
			value.BringToFront();
			this.ResumeLayout(true);
			return value;
		}

		public SkinFileTransfersItem AddItem(string name, string text, string fileName, Image image, long fileSize, FileTransfersItemStyle style)
		{
			SkinFileTransfersItem result = new SkinFileTransfersItem();
			result.Name = name;
			result.Text = text;
			result.FileName = fileName;
			result.Image = image;
			result.FileSize = fileSize;
			result.Style = style;
			result.FileTransfersText = FileTransfersItemText;
			result.Dock = DockStyle.Top;
			base.SuspendLayout();
			base.Controls.Add(result);
			result.BringToFront();
			this.ResumeLayout(true);
			return result;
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
			IEnumerator enumerator = base.Controls.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (match((SkinFileTransfersItem)current))
					{
						skinFileTransfersItem = (SkinFileTransfersItem)current;
						break;
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			base.Controls.Remove(skinFileTransfersItem);
		}

		public SkinFileTransfersItem Search(string name)
		{
			return base.Controls[name] as SkinFileTransfersItem;
		}

		public SkinFileTransfersItem Search(Predicate<SkinFileTransfersItem> match)
		{
			IEnumerator enumerator = base.Controls.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (match((SkinFileTransfersItem)current))
					{
						return (SkinFileTransfersItem)current;
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return null;
		}
	}
}
