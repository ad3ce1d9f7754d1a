/*
 * Shows a small white window with two centred text labels; its one menu command, OK, closes the
 * window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MPx220_Tweaker
{
	/// <summary>
	/// Окно "О программе".
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private Label label1;
		private Label label2;

		public Form2()
		{
			InitializeComponent();
		}

		#region Код, автоматически созданный конструктором форм Windows.Forms
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			//
			// MainMenu
			//
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			//
			// menuItem1
			//
			this.menuItem1.Text = "OK";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			//
			// label1
			//
			this.label1.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(3, 50);
			this.label1.Size = new System.Drawing.Size(170, 20);
			this.label1.Text = "MPx220 Tweaker v.1.0";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// label2
			//
			this.label2.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(3, 80);
			this.label2.Size = new System.Drawing.Size(170, 20);
			this.label2.Text = "Автор: ZALREFEN";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// Form2
			//
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Menu = this.mainMenu1;
			this.Text = "О программе";
		}
		#endregion

		/// <summary>
		/// Wired to the OK menu item in InitializeComponent, so choosing OK closes this form.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
