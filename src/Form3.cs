using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MPx220_Tweaker
{
	/// <summary>
	/// Обзор: выбор файла с расширением Form1.filter, начиная с папки Form1.folder.
	/// </summary>
	public class Form3 : System.Windows.Forms.Form
	{
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Label label1;
		private ListBox listBox1;
		private Form1 form1;
		/// <summary>
		/// A copy of Form1.folder taken when the form is built; navigation changes only this copy.
		/// </summary>
		private string folder = Form1.folder;

		public Form3(Form1 form1)
		{
			this.form1 = form1;
			InitializeComponent();
			Fill();
		}

		#region Код, автоматически созданный конструктором форм Windows.Forms
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			//
			// MainMenu
			//
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			//
			// menuItem1
			//
			this.menuItem1.Text = "Выбрать";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			//
			// menuItem2
			//
			this.menuItem2.Text = "Отмена";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			//
			// label1
			//
			this.label1.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Size = new System.Drawing.Size(176, 20);
			//
			// listBox1
			//
			this.listBox1.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Regular);
			this.listBox1.Location = new System.Drawing.Point(0, 20);
			this.listBox1.Size = new System.Drawing.Size(176, 160);
			this.listBox1.DoubleClick += new System.EventHandler(this.menuItem1_Click);
			this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);
			//
			// Form3
			//
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listBox1);
			this.Menu = this.mainMenu1;
			this.Text = "Обзор";
			this.Closed += new System.EventHandler(this.Form3_Closed);
		}
		#endregion

		// Показать папки и файлы с нужным расширением из текущей папки
		private void Fill()
		{
			// Subfolders get a trailing "\" so that menuItem1_Click can tell them from files.
			// Files are kept only when their extension matches Form1.filter, compared without
			// regard to case.
			DirectoryInfo info = new DirectoryInfo(folder);
			ArrayList names = new ArrayList();
			foreach (DirectoryInfo dir in info.GetDirectories())
				names.Add(dir.Name + @"\");
			foreach (FileInfo file in info.GetFiles())
				if (String.Compare(file.Extension, Form1.filter, true) == 0)
					names.Add(file.Name);
			names.Sort();
			// The root "\" gets no ".." entry, so going up can never pass it.
			if (folder != @"\")
				names.Insert(0, "..");
			label1.Text = folder;
			listBox1.Items.Clear();
			listBox1.Items.AddRange(names.ToArray());
			if (listBox1.Items.Count > 0)
				listBox1.SelectedIndex = 0;
		}

		#region menuItem1_Click (MenuItem - Выбрать)
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			string name = (string)listBox1.SelectedItem;
			if (name == null)
				return;
			// Trimming first keeps the root from doubling the separator: "\" + "Storage\" gives
			// "\Storage", not "\\Storage".
			string path = folder.TrimEnd('\\') + @"\" + name.TrimEnd('\\');
			if (name == "..")
			{
				// Going up cuts the last part: "\Storage\windows" becomes "\Storage", and
				// "\Storage" becomes "", which stands for the root "\".
				folder = folder.Substring(0, folder.LastIndexOf('\\'));
				if (folder == "")
					folder = @"\";
				Fill();
			}
			else if (name.EndsWith(@"\"))
			{
				folder = path;
				Fill();
			}
			else
			{
				// With Form1.param set, each chosen path is added as a new line of form1.label1;
				// otherwise it replaces textBox1.
				if (Form1.param)
					form1.label1.Text += (form1.label1.Text == "" ? "" : "\n") + path;
				else
					form1.textBox1.Text = path;
				Close();
			}
		}
		#endregion

		private void listBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
				menuItem1_Click(sender, e);
		}

		#region menuItem2_Click (MenuItem - Отмена)
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		/// <summary>
		/// Runs however the window closes, whether by choosing, by Cancel or otherwise, so form1 is
		/// always enabled again and param is cleared.
		/// </summary>
		private void Form3_Closed(object sender, System.EventArgs e)
		{
			Form1.param = false;
			form1.Enabled = true;
		}
	}
}
