/*
 * Shows 26 registry-backed phone tweaks in a two-column list, fills the value column from the
 * registry when the form loads, and writes new values when an item is activated. Form1_Load maps
 * each stored value to a word or number in the second column. listView1_ItemActivate either writes
 * fixed values after a Yes/No prompt, or enters an entry mode: it locks the menus and the list and
 * shows textBox1, or label1 for the start-screen item. That mode ends in textBox1_KeyDown on
 * Enter, or in menuItem6_Click, which check the input and store it. Every tweak change first sets
 * a Restart flag under the program's own settings key, and the exit handler reads that flag to
 * offer a reboot. The selected item's index is the only state the handlers share, so the item
 * order built in InitializeComponent must match every index test below.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using OpenNETCF;
using OpenNETCF.Net.NetworkInformation;
using OpenNETCF.Drawing;
using OpenNETCF.ComponentModel;
using OpenNETCF.Drawing.Imaging;
using OpenNETCF.Win32;
using OpenNETCF.IO;
using OpenNETCF.Windows.Forms;
using OpenNETCF.Diagnostics;

namespace MPx220_Tweaker
{
	/// <summary>
	/// Сводное описание для Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer-created menu items. menuItem1 shows details. menuItem2 holds the actions
		/// submenu: menuItem4 (add shortcut) and menuItem6 (OK), both disabled until the
		/// start-screen item is edited, then menuItem8 settings with the menuItem15/menuItem16 mode
		/// pair, menuItem12 help and menuItem13 exit. Entry mode disables menuItem1, 8, 12 and 13
		/// together and re-enables the same four afterwards.
		/// </summary>
		private MenuItem menuItem1;
		private MenuItem menuItem12;
		private Panel panel1;
		private MenuItem menuItem13;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		/// <summary>
		/// Two-column list whose rows 0 to 25 stand for the tweaks, in the order they are added in
		/// InitializeComponent. Handlers pick a branch by testing SelectedIndices.IndexOf(n) == 0,
		/// which is true only when n is the first selected index, so one index at most can match.
		/// </summary>
		private ListView listView1;
		/// <summary>
		/// Public entry box along the bottom of the panel. It is hidden at load and shown, empty or
		/// prefilled, whenever an item needs typed input or a file path. textBox1_KeyDown reads it
		/// back when Enter is pressed.
		/// </summary>
		public TextBox textBox1;
		private MenuItem menuItem2;
		private MenuItem menuItem7;
		private MenuItem menuItem4;
		private MenuItem menuItem5;
		/// <summary>
		/// Public label covering the middle of the panel. It is cleared and raised only while the
		/// start-screen item is edited, and menuItem6_Click splits its text on newlines into the
		/// list it stores.
		/// </summary>
		public Label label1;
		private MenuItem menuItem6;
	    private MenuItem menuItem8;
	    private MenuItem menuItem14;
	    private MenuItem menuItem15;
	    private MenuItem menuItem16;
	    private MenuItem menuItem18;
	    private MenuItem menuItem19;
	    private MenuItem menuItem17;
	    private MenuItem menuItem23;
	    /// <summary>
	    /// Holds two images. Form1_Load attaches this list only when the OEM string differs from
	    /// the expected one, and image index 1 then marks the items that listView1_ItemActivate
	    /// refuses as unsupported.
	    /// </summary>
	    private ImageList imageList1;
	    private MenuItem menuItem3;
	    private MenuItem menuItem9;
	    private MainMenu mainMenu1;
	    /// <summary>
	    /// Native call that returns the handle of the window holding mouse capture. SetInputMode
	    /// uses it to find the native window behind a managed control.
	    /// </summary>
	    [DllImport("coredll.dll")]
	    private static extern IntPtr GetCapture();

        /// <summary>
        /// Returns a window related to hWnd. With GW_CHILD it returns the first child window.
        /// </summary>
        [DllImport("coredll.dll")]
	    private static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);

        /// <summary>
        /// Sends msg and waits for it to be handled. Both parameters are passed as 32-bit unsigned
        /// values.
        /// </summary>
        [DllImport("coredll.dll")]
	    private static extern uint SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        /// <summary>
        /// Message that switches an edit window's key-entry mode. The mode number travels in
        /// lParam.
        /// </summary>
        private const uint EM_SETINPUTMODE = 0x00DE;

        /// <summary>
        /// Input-mode numbers for EM_SETINPUTMODE. The InputMode enum below repeats them as 0 to 3,
        /// so a member can be cast straight to uint.
        /// </summary>
        private const uint EIM_SPELL = 0x00000000;
        private const uint EIM_AMBIG = 0x00000001;
        private const uint EIM_NUMBERS = 0x00000002;
        private const uint EIM_TEXT = 0x00000003;
        /// <summary>
        /// Relation code that makes GetWindow return the first child window.
        /// </summary>
        private const int GW_CHILD = 5;
        private const uint LB_SETCURSEL = 0x0186;

	    /// <summary>
	    /// Uses the same numbers as the EIM_ constants (Spell 0, T9 1, Numbers 2, Text 3), so
	    /// SetInputMode can send (uint)mode without a lookup. Only Numbers is used in this form.
	    /// </summary>
	    public enum InputMode : int
        {
            Spell = 0,
            T9 = 1,
            Numbers = 2,
            Text = 3
        }

		public static int col=22;
        /// <summary>
        /// Public static, so its value stays between calls. menuItem4_Click is the only place in
        /// this form that sets it, to true, just before it opens Form3.
        /// </summary>
        public static bool param = false;// параметр добавления ярлыка
        /// <summary>
        /// Extension filter and start folder set right before each Form3 is opened: .exe from the
        /// root for key assignments, .bmp from the root for the logo, .lnk from the Start Menu
        /// folder for shortcuts. Both are static, so each value stays until the next assignment.
        /// </summary>
        public static string filter = ".exe";
        public static string folder = @"\";
		private Form3 mainForm = null;

		/// <summary>
		/// Only builds the controls. All registry reads happen later, in Form1_Load.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
		}


        /// <summary>
        /// Appends one session block to an error log next to the executable: a blank line and a
        /// separator, a start stamp, the given text, an end stamp and another separator. The file
        /// is opened, written and closed within each call, so every call adds a complete block and
        /// no handle stays open between calls.
        /// </summary>
        public static void WriteToLog(string s)
        {
            //Log - низкоуровневый файл
            System.IO.StreamWriter sw = null;
            // Directory of the running assembly's first module, plus a trailing backslash. The
            // exit handler builds the path to the reset program the same way, so both files are
            // expected in the program's folder.
            string path =
                System.IO.Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\";

            if (sw == null)
            {
                // проверим наличие LOG-файла
                if (System.IO.File.Exists(path + "MPx220_Tweaker_Error.log"))
                    // открываем файл для добавления данных
                    sw = System.IO.File.AppendText(path + "MPx220_Tweaker_Error.log");
                else // создаём новый LOG-файл
                    sw = System.IO.File.CreateText(path + "MPx220_Tweaker_Error.log");
                // Отметка в файле <начало сессии журнала> 
                sw.WriteLine("");
                // DateTime.Now.ToString() formats the stamp with the device's current culture.
                sw.WriteLine("========================");
                sw.WriteLine("MPx220 Tweaker v.1.0 log start: " +
                             DateTime.Now.ToString() + "\n");
            }
            // Written with Write, not WriteLine. The caller in Main already ends each part of the
            // text with \n.
            sw.Write(s);
            // Запись <конец сессии журнала>
            sw.WriteLine("\nMPx220 Tweaker v.1.0 log end: " +
                         DateTime.Now.ToString());
            sw.WriteLine("========================");
            // Flushing before Close ensures the whole block is written to the file before Main
            // goes on to rethrow.
            sw.Flush();
            sw.Close();
        }

        /// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Код, автоматически созданный конструктором форм Windows.Forms
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Камера");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Звук камеры");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Число записей в журнале вызовов");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Анимирование");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Не рег-ваться в GPRS без надобности");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Откл. предупреждение о неподписанных программах");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Не вкл. Bluetooth при выходе из режима самолёта");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Добавить день недели на внешний экран");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("Откл. мелодий включения и выключения телефона");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("Размер шрифта в IE");
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("Логотип на внешний экран");
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("Кодировка в SMS");
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("Клав: Камера");
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("Клав: Домой");
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("Клав: Volume Up");
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem("Убрать задержку при Вкл./Выкл.");
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem("Время подсветки внешн. экрана");
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem("IE: исправл. кодировки");
            System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem("Увел. кол-ва одновр. открытых приложений");
            System.Windows.Forms.ListViewItem listViewItem20 = new System.Windows.Forms.ListViewItem("Время показа \"Громкость\"");
            System.Windows.Forms.ListViewItem listViewItem21 = new System.Windows.Forms.ListViewItem("Время перехода на следующий символ");
            System.Windows.Forms.ListViewItem listViewItem22 = new System.Windows.Forms.ListViewItem("Громкость midi и wav");
            System.Windows.Forms.ListViewItem listViewItem23 = new System.Windows.Forms.ListViewItem("Компоновка MRU");
            System.Windows.Forms.ListViewItem listViewItem24 = new System.Windows.Forms.ListViewItem("Клав: Volume Down");
            System.Windows.Forms.ListViewItem listViewItem25 = new System.Windows.Forms.ListViewItem("Откл. ClearType");
            System.Windows.Forms.ListViewItem listViewItem26 = new System.Windows.Forms.ListViewItem("Клав: Вкл.\\Выкл.");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItem23 = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            //
            // MainMenu
            //
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            //
            // menuItem1
            //
            this.menuItem1.Text = "Подробнее";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            //
            // menuItem2
            //
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.MenuItems.Add(this.menuItem6);
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.MenuItems.Add(this.menuItem8);
            this.menuItem2.MenuItems.Add(this.menuItem7);
            this.menuItem2.MenuItems.Add(this.menuItem12);
            this.menuItem2.MenuItems.Add(this.menuItem17);
            this.menuItem2.MenuItems.Add(this.menuItem13);
            this.menuItem2.Text = "Действия";
            //
            // menuItem4
            //
            this.menuItem4.Enabled = false;
            this.menuItem4.Text = "Добавить ярлык";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            //
            // menuItem6
            //
            this.menuItem6.Enabled = false;
            this.menuItem6.Text = "OK";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            //
            // menuItem5
            //
            this.menuItem5.Text = "-";
            //
            // menuItem8
            //
            this.menuItem8.MenuItems.Add(this.menuItem14);
            this.menuItem8.Text = "Настройки";
            //
            // menuItem14
            //
            this.menuItem14.MenuItems.Add(this.menuItem15);
            this.menuItem14.MenuItems.Add(this.menuItem16);
            this.menuItem14.Text = "Режим";
            //
            // menuItem15
            //
            this.menuItem15.Checked = true;
            this.menuItem15.Text = "Безопасный";
            this.menuItem15.Click += new EventHandler(this.menuItem15_Click);
            //
            // menuItem16
            //
            this.menuItem16.Text = "Расширенный";
            this.menuItem16.Click += new EventHandler(this.menuItem16_Click);
            //
            // menuItem7
            //
            this.menuItem7.Text = "-";
            //
            // menuItem12
            //
            this.menuItem12.MenuItems.Add(this.menuItem18);
            this.menuItem12.MenuItems.Add(this.menuItem23);
            this.menuItem12.MenuItems.Add(this.menuItem3);
            this.menuItem12.MenuItems.Add(this.menuItem9);
            this.menuItem12.MenuItems.Add(this.menuItem19);
            this.menuItem12.Text = "Помощь";
            //
            // menuItem18
            //
            this.menuItem18.Text = "Помощь";
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            //
            // menuItem23
            //
            this.menuItem23.Text = "-";
            //
            // menuItem19
            //
            this.menuItem19.Text = "О программе";
            this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
            //
            // menuItem17
            //
            this.menuItem17.Text = "-";
            //
            // menuItem13
            //
            this.menuItem13.Text = "Выход";
            this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click_1);
            //
            // panel1
            //
            this.panel1.Controls.Add(this.listView1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Size = new System.Drawing.Size(176, 180);
            //
            // textBox1
            //
            this.textBox1.ForeColor = System.Drawing.Color.Black;
            this.textBox1.Location = new System.Drawing.Point(3, 153);
            this.textBox1.Size = new System.Drawing.Size(170, 24);
            this.textBox1.GotFocus += new System.EventHandler(this.textBox1_GotFocus);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress_1);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            //
            // label1
            //
            this.label1.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(3, 25);
            this.label1.Size = new System.Drawing.Size(170, 125);
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // listView1
            //
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.Columns.Add(this.columnHeader1);
            this.listView1.Columns.Add(this.columnHeader2);
            this.listView1.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Regular);
            this.listView1.ForeColor = System.Drawing.Color.Black;
            listViewItem1.Text = "Камера";
            listViewItem1.SubItems.Add("???");
            listViewItem2.Text = "Звук камеры";
            listViewItem2.SubItems.Add("???");
            listViewItem3.Text = "Число записей в журнале вызовов";
            listViewItem3.SubItems.Add("???");
            listViewItem4.Text = "Анимирование";
            listViewItem4.SubItems.Add("???");
            listViewItem5.Text = "Не рег-ваться в GPRS без надобности";
            listViewItem5.SubItems.Add("???");
            listViewItem6.Text = "Откл. предупреждение о неподписанных программах";
            listViewItem6.SubItems.Add("???");
            listViewItem7.Text = "Не вкл. Bluetooth при выходе из режима самолёта";
            listViewItem7.SubItems.Add("???");
            listViewItem8.Text = "Добавить день недели на внешний экран";
            listViewItem8.SubItems.Add("???");
            listViewItem9.Text = "Откл. мелодий включения и выключения телефона";
            listViewItem9.SubItems.Add("???");
            listViewItem10.Text = "Размер шрифта в IE";
            listViewItem10.SubItems.Add("???");
            listViewItem11.Text = "Логотип на внешний экран";
            listViewItem11.SubItems.Add("???");
            listViewItem12.Text = "Кодировка в SMS";
            listViewItem12.SubItems.Add("???");
            listViewItem13.Text = "Клав: Камера";
            listViewItem13.SubItems.Add("???");
            listViewItem14.Text = "Клав: Домой";
            listViewItem14.SubItems.Add("???");
            listViewItem15.Text = "Клав: Volume Up";
            listViewItem15.SubItems.Add("???");
            listViewItem16.Text = "Убрать задержку при Вкл./Выкл.";
            listViewItem16.SubItems.Add("???");
            listViewItem17.Text = "Время подсветки внешн. экрана";
            listViewItem17.SubItems.Add("???");
            listViewItem18.Text = "IE: исправл. кодировки";
            listViewItem18.SubItems.Add("???");
            listViewItem19.Text = "Увел. кол-ва одновр. открытых приложений";
            listViewItem19.SubItems.Add("???");
            listViewItem20.Text = "Время показа \"Громкость\"";
            listViewItem20.SubItems.Add("???");
            listViewItem21.Text = "Время перехода на следующий символ";
            listViewItem21.SubItems.Add("???");
            listViewItem22.Text = "Громкость midi и wav";
            listViewItem22.SubItems.Add("???");
            listViewItem23.Text = "Компоновка MRU";
            listViewItem24.Text = "Клав: Volume Down";
            listViewItem24.SubItems.Add("???");
            listViewItem25.Text = "Откл. ClearType";
            listViewItem25.SubItems.Add("???");
            listViewItem26.Text = "Клав: Вкл.\\Выкл.";
            listViewItem26.SubItems.Add("???");
            this.listView1.Items.Add(listViewItem1);
            this.listView1.Items.Add(listViewItem2);
            this.listView1.Items.Add(listViewItem3);
            this.listView1.Items.Add(listViewItem4);
            this.listView1.Items.Add(listViewItem5);
            this.listView1.Items.Add(listViewItem6);
            this.listView1.Items.Add(listViewItem7);
            this.listView1.Items.Add(listViewItem8);
            this.listView1.Items.Add(listViewItem9);
            this.listView1.Items.Add(listViewItem10);
            this.listView1.Items.Add(listViewItem11);
            this.listView1.Items.Add(listViewItem12);
            this.listView1.Items.Add(listViewItem13);
            this.listView1.Items.Add(listViewItem14);
            this.listView1.Items.Add(listViewItem15);
            this.listView1.Items.Add(listViewItem16);
            this.listView1.Items.Add(listViewItem17);
            this.listView1.Items.Add(listViewItem18);
            this.listView1.Items.Add(listViewItem19);
            this.listView1.Items.Add(listViewItem20);
            this.listView1.Items.Add(listViewItem21);
            this.listView1.Items.Add(listViewItem22);
            this.listView1.Items.Add(listViewItem23);
            this.listView1.Items.Add(listViewItem24);
            this.listView1.Items.Add(listViewItem25);
            this.listView1.Items.Add(listViewItem26);
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Size = new System.Drawing.Size(176, 180);
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Твик";
            this.columnHeader1.Width = 129;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "Знач.";
            this.columnHeader2.Width = 41;
            //
            // imageList1
            //
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            //
            // menuItem3
            //
            this.menuItem3.Text = "Donate";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            //
            // menuItem9
            //
            this.menuItem9.Text = "-";
            //
            // Form1
            //
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.panel1);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Menu = this.mainMenu1;
            this.Text = "MPx220 Tweaker";
        }
        #endregion

		/// <summary>
		/// Главная точка входа для приложения.
		/// </summary>

		static void Main()
		{
		    // Runs the whole message loop inside one try block, so any failure that reaches it is
		    // shown to the user, logged and then raised again.
		    try
		    {
		        // Как на телефоне: ошибка в обработчике события выходит из Application.Run сюда
		        Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
		        {
		            // Capture(...).Throw() rethrows the handler's exception with its original
		            // stack trace. That unwinds Application.Run, and the exception lands in the
		            // catch below instead of the default thread-exception dialog.
		            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.Exception).Throw();
		        };
		        // Blocks until the main form closes.
		        Application.Run(new Form1());
            }
		    catch (Exception x)
		    {
                // Отобразить сообщение об ошибке
                string sMessage =
                    "Возникла непредвиденная ошибка! Информация об ней записана в файл \"MPx220_Tweaker_Error.log\" в папке программы. Просьба сообщить мне об этой ошибке на форуме или по E-Mail'у. (См. \"О программе\")";
                // The user-facing text tells them where to find the log file written below.
                string caption = "Ошибка!";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                // The box is modal, so logging and the rethrow wait until the user dismisses it.
                MessageBox.Show(sMessage, caption, buttons,
                                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // Добавим информацию об ошибке в файл LOG
                WriteToLog(x.Message + "\n" + x.InnerException + "\n" +
                           x.GetBaseException() + "\n" + x.GetHashCode() + "\n");
                // Raises the same exception again after logging, so the program still ends on the
                // error rather than carrying on.
                throw x;
		    }
		}

        #region menuItem1_Click (MenuItem - Подробнее)
		/// <summary>
		/// Shows a description of the selected tweak. The blocks are independent ifs, but at most
		/// one runs, because IndexOf(n) == 0 means SelectedIndices[0] is n. With nothing selected,
		/// no block matches and no box appears. The texts use the abbreviations explained by
		/// menuItem18_Click: allowed values, default and known problems.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
            // One caption is shared by every description.
            string caption = "Описание твика";
            // Row 0, camera picture tweak.
            if (listView1.SelectedIndices.IndexOf(0) == 0)
            {
                string text =
                    "Улучшает изображение при съёмке камерой.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 1, shutter sound.
            if (listView1.SelectedIndices.IndexOf(1) == 0)
            {
                string text =
                    "Включает или выключает звук при съёмке камерой.\nД/З: Да, Нет\nСтандартно: Да\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 2, call-log size. The range given here matches the 300-1000 check in
            // textBox1_KeyDown.
            if (listView1.SelectedIndices.IndexOf(2) == 0)
            {
                string text =
                    "Устанавливает максимальное число записей в журнале вызовов.\nД/З: 300-1000\nСтандартно: 300\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 3, animation.
            if (listView1.SelectedIndices.IndexOf(3) == 0)
            {
                string text =
                    "Включает анимированные заставки при запуске или закрытии некоторых приложений.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 4, data attach on demand.
            if (listView1.SelectedIndices.IndexOf(4) == 0)
            {
                string text =
                    "Не регистрироваться в GPRS без надобности. Подойдет всем, кому надоела буква G в квадрате и кто хочет сэкономить заряд аккума.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 5, the warning for unsigned programs.
            if (listView1.SelectedIndices.IndexOf(5) == 0)
            {
                string text =
                    "Отключение предупреждения о неподписанных программах.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 6, Bluetooth after leaving flight mode.
            if (listView1.SelectedIndices.IndexOf(6) == 0)
            {
                string text =
                    "Не включать Bluetooth при выходе из режима самолёта.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 7, weekday on the outer screen. The text describes the side effect that
            // resetting the tweak to its default removes.
            if (listView1.SelectedIndices.IndexOf(7) == 0)
            {
                string text =
                    "Добавление к дате дня недели на внешний экран.\nНапр: 30.11.06, Чт\nД/З: Да, Нет\nСтандартно: Нет\nПробл: при заходе в \"Настройка\"->\"Дата и время\" показывает \"Не удалось открыть параметры\". Восстанавливается при сбросе этого твика на стандартное значение.";
                MessageBox.Show(text, caption);
            }
            // Row 8, power-on and power-off melodies.
            if (listView1.SelectedIndices.IndexOf(8) == 0)
            {
                string text =
                    "Отключение мелодий при включении и выключении телефона.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 9, browser font size. The five named sizes match the 1-5 range accepted in
            // textBox1_KeyDown.
            if (listView1.SelectedIndices.IndexOf(9) == 0)
            {
                string text =
                    "Установка размера шрифта в Internet Explorer.\nД/З:\nОчень мелкий\nМелкий\nНормальный\nБольшой\nОчень большой\nСтандартно: Нормальный\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 10, logo on the outer screen.
            if (listView1.SelectedIndices.IndexOf(10) == 0)
            {
                string text =
                    "Установка Вашей картинки на внешний экран. Будет появляться только тогда, когда телефон раскрыт. Нужно, например, для сокрытия информации о звонящем к Вам.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 11, sender-name encoding in messages.
            if (listView1.SelectedIndices.IndexOf(11) == 0)
            {
                string text =
                    "Исправление кодировки в имени отправителя в SMS.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: 1. в Windows Media Player вместо русских тегов - кракозябли.\n2. Возможно будут ещё.";
                MessageBox.Show(text, caption);
            }
            if (listView1.SelectedIndices.IndexOf(12) == 0)
            {
                // The key rows read the live value so the description names the program currently
                // bound to the key. The same value is what ItemActivate and textBox1_KeyDown
                // write.
                RegistryKey key = Registry.LocalMachine;
                key = key.OpenSubKey("Drivers\\BuiltIn\\KeyBd", true);
                string text = "Назначение программы на долгое удержание клавиши \"Камера\".\nТекущее значение: " + key.GetValue("CameraCommandLine")+ "\nД/З: Да, Нет\nСтандартно: Нет\nПробл: нет.";
                MessageBox.Show(text, caption);
            }
            if (listView1.SelectedIndices.IndexOf(13) == 0)
            {
                // Home key row. It reads from the same keyboard-driver key as the camera row.
                RegistryKey key = Registry.LocalMachine;
                key = key.OpenSubKey("Drivers\\BuiltIn\\KeyBd", true);
                string text = "Назначение программы на долгое удержание клавиши \"Домой\".\nТекущее значение: " + key.GetValue("HomeKeyAppName") + "\nД/З: Да, Нет\nСтандартно: Нет\nПробл: нет.";
                MessageBox.Show(text, caption);
            }
            if (listView1.SelectedIndices.IndexOf(14) == 0)
            {
                // Volume Up row. It reads from the same keyboard-driver key.
                RegistryKey key = Registry.LocalMachine;
                key = key.OpenSubKey("Drivers\\BuiltIn\\KeyBd", true);
                string text = "Назначение программы на долгое удержание клавиши \"Volume Up\".\nТекущее значение: " + key.GetValue("VSCommandLine") + "\nД/З: Да, Нет\nСтандартно: Нет\nПробл: нет.";
                MessageBox.Show(text, caption);
            }
            // Row 15, power on/off delay.
            if (listView1.SelectedIndices.IndexOf(15) == 0)
            {
                string text =
                    "Удаление задержки при включении/выключении телефона.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: нет.";
                MessageBox.Show(text, caption);
            }
            // Row 16, outer-screen backlight. The 5-60 second range here matches textBox1_KeyDown.
            if (listView1.SelectedIndices.IndexOf(16) == 0)
            {
                string text =
                    "Изменение времени горения подсветки для внешнего экрана при закрытом телефоне.\nД/З: 5-60 сек.\nСтандартно: 6 сек.\nПробл: нет.";
                MessageBox.Show(text, caption);
            }
            // Row 17, the browser's default encoding.
            if (listView1.SelectedIndices.IndexOf(17) == 0)
            {
                string text =
                    "В Internet Explorer'e при открытии файлов TXT и некоторых HTML в русcкоязычной кодировке на экране сплошные крякозябры. Чтобы просмотреть эти файлы нормально, надо каждый раз лезть в настройки. Этот твик исправляет положение: русские странички станут грузиться нормально при старте IE.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 18, the number of programs that can stay open.
            if (listView1.SelectedIndices.IndexOf(18) == 0)
            {
                string text =
                    "Увеличение количества одновременно открытых приложений.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 19, how long the volume box stays up. The range given here matches
            // textBox1_KeyDown.
            if (listView1.SelectedIndices.IndexOf(19) == 0)
            {
                string text =
                    "Изменение времени горения окошка \"Громкость\".\nД/З: 10-30000 мс\nСтандартно: 5000 мс\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 20, the delay before moving to the next character. The range given here matches
            // textBox1_KeyDown.
            if (listView1.SelectedIndices.IndexOf(20) == 0)
            {
                string text =
                    "Изменение времени ожидания перед переходом на ввод следующего символа.\nД/З: 10-3000 мс\nСтандартно: 1000 мс\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 21, media volume category.
            if (listView1.SelectedIndices.IndexOf(21) == 0)
            {
                string text =
                    "Громкость прослушивания файлов midi и wav равна громкости системных звуков, если у системных звучков громкость на нуле, то и миди и вавы через проводник не услышишь. После этого твика миди и вавы будут прослушиваться с той же громкостью, что установлена на звонок.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            // Row 22, start-screen shortcut layout. Unlike the other rows, it lists no allowed
            // values or default.
            if (listView1.SelectedIndices.IndexOf(22) == 0)
            {
                string text =
                    "Компоновка ярлыков, отображаемых на стартовом экране при загрузке.\nПробл: не замечено";
                MessageBox.Show(text, caption);
            }
            if (listView1.SelectedIndices.IndexOf(23) == 0)
            {
                // The Volume Down program is stored as value "1" under a shell key, not in the
                // keyboard-driver key used for the other three hardware keys.
                RegistryKey key = Registry.LocalMachine;
                key = key.OpenSubKey("SOFTWARE\\Microsoft\\Shell\\Rai\\:MSTNOTES", true);
                string text = "Назначение программы на долгое удержание клавиши \"Volume Down\".\nТекущее значение: " + key.GetValue("1") + "\nД/З: Да, Нет\nСтандартно: Нет\nПробл: нет.";
                MessageBox.Show(text, caption);
            }
            if (listView1.SelectedIndices.IndexOf(24) == 0)
            {
                string text =
                    "Отключение ClearType - сглаживания шрифтов.\nД/З: Да, Нет\nСтандартно: Нет\nПробл: нет.";
                MessageBox.Show(text, caption);
            }
            if (listView1.SelectedIndices.IndexOf(25) == 0)
            {
                // The On/Off key's program is also value "1", under a different shell key.
                RegistryKey key = Registry.LocalMachine;
                key = key.OpenSubKey("SOFTWARE\\Microsoft\\Shell\\Rai\\:MSQuickApp", true);
                string text =
                    "Назначение программы на нажатие (не долгое!) клавиши \"On\\Off\".\nТекущее значение: " +
                    key.GetValue("1") + "\nД/З: Да, Нет\nСтандартно: Нет\nПробл: нет.";
                MessageBox.Show(text, caption);
            }
        } 
        #endregion

		/// <summary>
		/// Switches the native edit window behind ctrl to another input mode. The handle is found
		/// indirectly: capturing the mouse makes the control's window the capture window,
		/// GetCapture returns it, and capture is released at once. The message then goes to that
		/// window's first child. The mode is sent in lParam as its enum number, so Numbers sends 2,
		/// and the return value of SendMessage is ignored. It is called only from
		/// textBox1_GotFocus.
		/// </summary>
		public static void SetInputMode(Control ctrl, InputMode mode)
        {
            // Turn on mouse capture for control
            ctrl.Capture = true;

            // Get capturing window handle
            IntPtr hCapture = GetCapture();

            // Release capture
            ctrl.Capture = false;

            // Get input window (first child of capture window)
            IntPtr hInputWindow = GetWindow(hCapture, GW_CHILD);

            // Set input mode property of input window
            SendMessage(hInputWindow, EM_SETINPUTMODE, 0, (uint)mode);
        }

        #region Form1_Load (событие - Загрузка формы)
        /// <summary>
        /// Fills the value column from the registry and shows a one-time notice at startup. Every
        /// key is opened with CreateSubKey(..., true), which opens it writable and creates it if it
        /// is absent, so the later OpenSubKey calls on the same paths in ItemActivate find the
        /// keys. A missing value falls back to GetValue's -1 default, and -1 matches none of the
        /// compared texts.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // White backgrounds are set here at run time; InitializeComponent gives these two
            // controls no back color.
            label1.BackColor = Color.White;
            textBox1.BackColor = Color.White;
            // Each variable starts at a hive root and is replaced by its subkey below. key7-key10,
            // key16, key17, key19, key20 and key23 use CurrentUser; the rest use LocalMachine.
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key1 = Registry.LocalMachine;
            RegistryKey key2 = Registry.LocalMachine;
            RegistryKey key3 = Registry.LocalMachine;
            RegistryKey key4 = Registry.LocalMachine;
            RegistryKey key5 = Registry.LocalMachine;
            RegistryKey key6 = Registry.LocalMachine;
            RegistryKey key7 = Registry.CurrentUser;
            RegistryKey key8 = Registry.CurrentUser;
            RegistryKey key9 = Registry.CurrentUser;
            RegistryKey key10 = Registry.CurrentUser;
            RegistryKey key11 = Registry.LocalMachine;
            RegistryKey key12 = Registry.LocalMachine;
            RegistryKey key13 = Registry.LocalMachine;
            RegistryKey key14 = Registry.LocalMachine;
            RegistryKey key15 = Registry.LocalMachine;
            RegistryKey key16 = Registry.CurrentUser;
            RegistryKey key17 = Registry.CurrentUser;
            RegistryKey key18 = Registry.LocalMachine;
            RegistryKey key19 = Registry.CurrentUser;
            RegistryKey key20 = Registry.CurrentUser;
            RegistryKey key22 = Registry.LocalMachine;
            RegistryKey key23 = Registry.CurrentUser;
            RegistryKey key24 = Registry.LocalMachine;
            // The entry box stays hidden until an item needs typed input.
            textBox1.Hide();
            // The program's own settings key. It holds this notice flag and the Restart flag that
            // the exit handler reads.
            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
            // Compared as text. The value is written as the number 1; anything else, including the
            // -1 default when it is absent, shows the notice.
            if (key.GetValue("ShowStartupDialog", -1).ToString() != "1")
            {
                string sMessage =
                    "Внимание! Данная программа была написана для Motorola MPx220. Для других телефонов есть Easy Tweak. Для начала работы с программой жмите ОК.";
                string caption = "Предупреждение";
                MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
                DialogResult result;
                // Показать сообщение и отобразить результат.
                result = MessageBox.Show(sMessage, caption, buttons,
                                         MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // Cancel asks the application to quit. OK stores 1, so the notice is skipped on
                // later starts.
                if (result == DialogResult.Cancel)
                    Application.Exit();
                else
                    key.SetValue("ShowStartupDialog", 1);
            }
            // Two patterns follow. Some rows first set a default word and then override it on one
            // exact match, so every stored value gets a word. Others set text only on exact
            // matches, so an unexpected value leaves the designer's ??? in the column.
            key1 = key1.CreateSubKey(@"SOFTWARE\Arcsoft\Camera", true);
            listView1.Items[0].SubItems[1].Text = "Нет";
            // The camera tweak counts as on when Saturation is 3, the value that ItemActivate
            // writes for Yes and deletes for No.
            if (key1.GetValue("Saturation", -1).ToString() == "3")
            {
                listView1.Items[0].SubItems[1].Text = "Да";
            }
            // Shutter sound 0 is shown as off and 1 as on. Any other value leaves ???.
            if (key1.GetValue("Shutter sound", -1).ToString() == "0")
            {
                listView1.Items[1].SubItems[1].Text = "Выкл.";
            }
            if (key1.GetValue("Shutter sound", -1).ToString() == "1")
            {
                listView1.Items[1].SubItems[1].Text = "Вкл.";
            }
            // The call-log size is kept per user.
            key7 = key7.CreateSubKey(@"ControlPanel\Phone", true);
            // Shows the raw number. An absent value shows as -1.
            listView1.Items[2].SubItems[1].Text = key7.GetValue("CallHistoryMax", -1).ToString();
            // Animate 1 shows Да and 0 shows Нет. Other values leave ???.
            key2 = key2.CreateSubKey(@"System\GWE", true);
            if (key2.GetValue("Animate", -1).ToString() == "1")
            {
                listView1.Items[3].SubItems[1].Text = "Да";
            }
            if (key2.GetValue("Animate", -1).ToString() == "0")
            {
                listView1.Items[3].SubItems[1].Text = "Нет";
            }
            // GPRSNOATTACH 1 is on and 0 is off.
            key3 = key3.CreateSubKey(@"SOFTWARE\Microsoft\RIL", true);
            if (key3.GetValue("GPRSNOATTACH", -1).ToString() == "1")
            {
                listView1.Items[4].SubItems[1].Text = "Да";
            }
            if (key3.GetValue("GPRSNOATTACH", -1).ToString() == "0")
            {
                listView1.Items[4].SubItems[1].Text = "Нет";
            }
            // Shown as on only when this policy value equals 1. ItemActivate deletes the value for
            // No, and a deleted value reads as -1, which keeps the preset Нет.
            key4 = key4.CreateSubKey(@"Security\Policies\Policies", true);
            listView1.Items[5].SubItems[1].Text = "Нет";
            if (key4.GetValue("0000101a", -1).ToString() == "1")
            {
                listView1.Items[5].SubItems[1].Text = "Да";
            }
            key5 = key5.CreateSubKey(@"System\CurrentControlSet\Control\Power\State", true);
            // Inverted mapping: a Bluetooth value of 0 is shown as the tweak being on.
            if (key5.GetValue("Bluetooth", -1).ToString() == "0")
            {
                listView1.Items[6].SubItems[1].Text = "Да";
            }
            if (key5.GetValue("Bluetooth", -1).ToString() == "1")
            {
                listView1.Items[6].SubItems[1].Text = "Нет";
            }
            key6 = key6.CreateSubKey(@"nls\overrides", true);
            // Defaults to on and turns off only for the exact format dd.MM.yyyy, the one
            // ItemActivate writes for No. Any custom format, and an absent value read as -1, shows
            // Да.
            listView1.Items[7].SubItems[1].Text = "Да";
            if (key6.GetValue("SSDte", -1).ToString() == "dd.MM.yyyy")
            {
                listView1.Items[7].SubItems[1].Text = "Нет";
            }
            // Only the shutdown sound is read, although ItemActivate writes the power-on sound
            // too. 0 means the sound is off, so it shows Да.
            key8 = key8.CreateSubKey(@"ControlPanel\Sounds\Shutdown", true);
            if (key8.GetValue("on", -1).ToString() == "0")
            {
                listView1.Items[8].SubItems[1].Text = "Да";
            }
            if (key8.GetValue("on", -1).ToString() == "1")
            {
                listView1.Items[8].SubItems[1].Text = "Нет";
            }
            key9 = key9.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main", true);
            // ZoomSetting is stored zero-based and shown one-based: a stored 2 shows 3, and an
            // absent value (-1) shows 0. int.Parse throws if the stored value is not a whole
            // number.
            listView1.Items[9].SubItems[1].Text = (int.Parse(key9.GetValue("ZoomSetting", -1).ToString()) + 1).ToString();
            // FlipLogo 1 shows Вкл. and 0 shows Выкл.
            key10 = key10.CreateSubKey(@"ControlPanel\ExternalLCD", true);
            if (key10.GetValue("FlipLogo", -1).ToString() == "0")
            {
                listView1.Items[10].SubItems[1].Text = "Выкл.";
            }
            if (key10.GetValue("FlipLogo", -1).ToString() == "1")
            {
                listView1.Items[10].SubItems[1].Text = "Вкл.";
            }
            key11 = key11.CreateSubKey(@"nls", true);
            listView1.Items[11].SubItems[1].Text = "Выкл.";
            // Only DefaultACP is checked. ItemActivate writes the same DefaultOCP in both states,
            // so ACP alone tells them apart.
            if (key11.GetValue("DefaultACP", -1).ToString() == "866")
            {
                listView1.Items[11].SubItems[1].Text = "Вкл.";
            }
            key12 = key12.CreateSubKey(@"Drivers\BuiltIn\KeyBd", true);
            // Each of the three key rows defaults to Вкл. and shows Выкл. only when the value
            // equals the stock program path that ItemActivate's No branch writes back.
            listView1.Items[12].SubItems[1].Text = "Вкл.";
            if (key12.GetValue("CameraCommandLine", -1).ToString() == @"\Windows\camera.exe")
            {
                listView1.Items[12].SubItems[1].Text = "Выкл.";
            }
            // Same keyboard-driver key as above, opened again for the Home key value.
            key13 = key13.CreateSubKey(@"Drivers\BuiltIn\KeyBd", true);
            listView1.Items[13].SubItems[1].Text = "Вкл.";
            if (key13.GetValue("HomeKeyAppName", -1).ToString() == @"\Windows\gotomww.exe")
            {
                listView1.Items[13].SubItems[1].Text = "Выкл.";
            }
            // Same key again, for the Volume Up value.
            key14 = key14.CreateSubKey(@"Drivers\BuiltIn\KeyBd", true);
            listView1.Items[14].SubItems[1].Text = "Вкл.";
            if (key14.GetValue("VSCommandLine", -1).ToString() == @"\Windows\VoiceSignalLauncher.exe")
            {
                listView1.Items[14].SubItems[1].Text = "Выкл.";
            }
            key15 = key15.CreateSubKey(@"SOFTWARE\Microsoft\Splash Screen", true);
            listView1.Items[15].SubItems[1].Text = "Нет";
            // Only the carrier timeout is read. ItemActivate sets it and the second shutdown
            // timeout together, to 0 or 1280.
            if (key15.GetValue("CarrierShutdownTimeout", -1).ToString() == "0")
            {
                listView1.Items[15].SubItems[1].Text = "Да";
            }
            key16 = key16.CreateSubKey(@"ControlPanel\Backlight", true);
            // Stored in milliseconds and shown in whole seconds by integer division: 6000 shows 6,
            // 6500 also shows 6, and an absent value (-1) shows 0.
            listView1.Items[16].SubItems[1].Text =
                (int.Parse(key16.GetValue("CMCS_SLCDTimeout", -1).ToString()) / 1000).ToString();
            key17 =
                key17.CreateSubKey("Software\\Microsoft\\Internet Explorer\\International", true);
            // Code page 1251 shows Да and 1252 shows Нет, the two values ItemActivate writes.
            // Other values leave ???.
            if (key17.GetValue("Default_CodePage", -1).ToString() == "1251")
            {
                listView1.Items[17].SubItems[1].Text = "Да";
            }
            if (key17.GetValue("Default_CodePage", -1).ToString() == "1252")
            {
                listView1.Items[17].SubItems[1].Text = "Нет";
            }
            key18 = key18.CreateSubKey(@"SOFTWARE\Microsoft\Shell\LowMem", true);
            listView1.Items[18].SubItems[1].Text = "Нет";
            // On when ProgramMem is 96, the safe-mode value, or when the backup value exists at
            // all. The backup check covers any custom percentage set in extended mode.
            if (key18.GetValue("ProgramMem", -1).ToString() == "96" || key18.GetValue("ProgramMem_MPx220TW_Def") != null)
            {
                listView1.Items[18].SubItems[1].Text = "Да";
            }
            key19 = key19.CreateSubKey(@"ControlPanel\Accessibility", true);
            // Both timeouts come from the same key and are shown as raw milliseconds.
            listView1.Items[19].SubItems[1].Text = key19.GetValue("SHBoxTimeout", -1).ToString();
            listView1.Items[20].SubItems[1].Text = key19.GetValue("CharTimeout", -1).ToString();
            key20 = key20.CreateSubKey(@"ControlPanel\Sounds\SystemDefault", true);
            // The category strings Ring and System are the two that ItemActivate writes.
            if (key20.GetValue("Category", -1).ToString() == "Ring")
            {
                listView1.Items[21].SubItems[1].Text = "Да";
            }
            if (key20.GetValue("Category", -1).ToString() == "System")
            {
                listView1.Items[21].SubItems[1].Text = "Нет";
            }
            // The list, the label and the text box share the panel area, so raising the list makes
            // it the first thing the user sees.
            listView1.BringToFront();
            key22 = key22.CreateSubKey(@"SOFTWARE\Microsoft\Shell\Rai\:MSTNOTES", true);
            // Shows Выкл. only for the stock string that ItemActivate's No branch writes back.
            listView1.Items[23].SubItems[1].Text = "Вкл.";
            if (key22.GetValue("1", -1).ToString() == ":MSPOUTLOOK notes")
            {
                listView1.Items[23].SubItems[1].Text = "Выкл.";
            }
            key23 = key23.CreateSubKey(@"ControlPanel\MainLCD", true);
            // ClearType 0 is shown as the tweak being on.
            if (key23.GetValue("ClearType", -1).ToString() == "0")
            {
                listView1.Items[24].SubItems[1].Text = "Да";
            }
            if (key23.GetValue("ClearType", -1).ToString() == "1")
            {
                listView1.Items[24].SubItems[1].Text = "Нет";
            }
            key24 = key24.CreateSubKey(@"SOFTWARE\Microsoft\Shell\Rai\:MSQuickApp", true);
            listView1.Items[25].SubItems[1].Text = "Вкл.";
            // Shows Выкл. only for the stock program name that ItemActivate's No branch writes
            // back.
            if (key24.GetValue("1", -1).ToString() == "quickapp.exe")
            {
                listView1.Items[25].SubItems[1].Text = "Выкл.";
            }
            // On a device whose OEM string differs from this text, the image list is attached and
            // each row gets image 0 or 1. The twelve rows given 1 are exactly those whose
            // ItemActivate branch tests ImageIndex == 1 and refuses the change. On the matching
            // device no images are assigned, so those refusals do not fire.
            if (OpenNETCF.EnvironmentEx.OemInfo != "Motorola MPx220")
            {
                listView1.SmallImageList = imageList1;
                listView1.Items[0].ImageIndex = 1;
                listView1.Items[1].ImageIndex = 1;
                listView1.Items[2].ImageIndex = 0;
                listView1.Items[3].ImageIndex = 0;
                listView1.Items[4].ImageIndex = 0;
                listView1.Items[5].ImageIndex = 0;
                listView1.Items[6].ImageIndex = 1;
                listView1.Items[7].ImageIndex = 1;
                listView1.Items[8].ImageIndex = 0;
                listView1.Items[9].ImageIndex = 0;
                listView1.Items[10].ImageIndex = 1;
                listView1.Items[11].ImageIndex = 1;
                listView1.Items[12].ImageIndex = 1;
                listView1.Items[13].ImageIndex = 1;
                listView1.Items[14].ImageIndex = 1;
                listView1.Items[15].ImageIndex = 0;
                listView1.Items[16].ImageIndex = 1;
                listView1.Items[17].ImageIndex = 0;
                listView1.Items[18].ImageIndex = 0;
                listView1.Items[19].ImageIndex = 0;
                listView1.Items[20].ImageIndex = 0;
                listView1.Items[21].ImageIndex = 0;
                listView1.Items[22].ImageIndex = 0;
                listView1.Items[23].ImageIndex = 1;
                listView1.Items[24].ImageIndex = 0;
                listView1.Items[25].ImageIndex = 1;
            }
        } 
        #endregion

        /// <summary>
        /// Attached to the form's KeyDown but does nothing. Key handling for entry is in
        /// textBox1_KeyDown.
        /// </summary>
        private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Exit handler. When the Restart flag is set, it offers a reboot by starting the reset
        /// program from the program's folder, then closes the form. The flag lives in the registry,
        /// so changes from a run that did not end through this menu still trigger the offer at the
        /// next exit.
        /// </summary>
        private void menuItem13_Click_1(object sender, System.EventArgs e)
        {
            RegistryKey key = Registry.LocalMachine;
            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
            // Compared as text. ItemActivate and the entry handlers store the number 1.
            if (key.GetValue("Restart", -1).ToString() == "1")
            {
                string message =
                    "Для принятия изменений рекомендуется перезагрузить телефон. Перезагрузить сейчас?";
                string caption = "Выход";
                MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    string path =
                        System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].
                                                            FullyQualifiedName) + @"\";
                    // The reset program must sit next to the executable. If it is missing, the
                    // user is told, and the form still closes.
                    if (System.IO.File.Exists(path + @"quickreset.exe"))
                    {
                        key.SetValue("Restart", 0);
                        Process process = new Process();
                        process.StartInfo.FileName = path + @"quickreset.exe";
                        process.StartInfo.Arguments = "";
                        // Starts the file directly as an executable, with no arguments.
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                        base.Close();
                    }
                    else
                    {
                        string message1 = "Файл \"quickreset.exe\" не найден, перезагрузка не удалась :(";
                        string caption1 = "Выход";
                        MessageBoxButtons buttons1 = MessageBoxButtons.OK;
                        MessageBox.Show(message1, caption1, buttons1,
                                        MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        base.Close();
                    }
                }
                else
                {
                    key.SetValue("Restart", 0);
                    base.Close();
                }
            }
            // Reached on every path, because the branches above do not return. So choosing exit
            // always leaves the flag at 0, even when the reset program was missing.
            key.SetValue("Restart", 0);
            base.Close();
        }

        #region listView1_ItemActivate (событие - Щелчок на элементе ListView)
        /// <summary>
        /// Runs when an item is activated and handles the selected tweak in one of three ways. A
        /// Yes/No prompt writes fixed values at once. An OK prompt locks the menus and list and
        /// shows textBox1 for typed input. A Yes answer on a key or logo row also opens Form3 with
        /// filter and folder set. As in menuItem1_Click, at most one branch runs, because each
        /// tests whether its index is SelectedIndices[0].
        /// </summary>
        private void listView1_ItemActivate(object sender, System.EventArgs e)
        {
            // key and key3 start at LocalMachine, key1 and key2 at CurrentUser. Each branch
            // replaces them with subkeys, and key3 always becomes the program's settings key for
            // the Restart flag.
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key1 = Registry.CurrentUser;
            RegistryKey key2 = Registry.CurrentUser;
            RegistryKey key3 = Registry.LocalMachine;
            // Row 0, camera picture values.
            if (listView1.SelectedIndices.IndexOf(0) == 0)
            {
                // Image 1 marks the row as unsupported on this device (set in Form1_Load). The
                // change is refused with a notice and nothing is written.
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message = "Вы хотите активировать твик камеры?\nСтандартно: Нет\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        // Restart-flag step used before every write: it stores 1 only when the
                        // flag is not already 1, and the exit handler reads it to offer a reboot.
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        // OpenSubKey does not create a key. This path exists because Form1_Load
                        // opened it with CreateSubKey earlier in the run.
                        key = key.OpenSubKey(@"SOFTWARE\Arcsoft\Camera", true);
                        // Writes five picture values. Form1_Load checks only Saturation == 3 to
                        // show the row as on.
                        key.SetValue("Contrast", 5);
                        key.SetValue("Brightness", 3);
                        key.SetValue("Saturation", 3);
                        key.SetValue("Hue", 5);
                        key.SetValue("Sharpness", 3);
                        listView1.FocusedItem.SubItems[1].Text = "Да";
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"SOFTWARE\Arcsoft\Camera", true);
                        // No deletes three of the five values and leaves Contrast and Brightness
                        // as written. The false argument means a value that is already missing is
                        // not an error.
                        key.DeleteValue("Saturation", false);
                        key.DeleteValue("Hue", false);
                        key.DeleteValue("Sharpness", false);
                        listView1.FocusedItem.SubItems[1].Text = "Нет";
                    }
                }
            }
            // Row 1, shutter sound. It uses the same camera key as row 0.
            if (listView1.SelectedIndices.IndexOf(1) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message = "Вы хотите выключить звук камеры?\nСтандартно: Нет\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"SOFTWARE\Arcsoft\Camera", true);
                        // 0 turns the shutter sound off, and the column shows Выкл. to match
                        // Form1_Load's mapping.
                        key.SetValue("Shutter sound", 0);
                        listView1.FocusedItem.SubItems[1].Text = "Выкл.";
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"SOFTWARE\Arcsoft\Camera", true);
                        key.SetValue("Shutter sound", 1);
                        listView1.FocusedItem.SubItems[1].Text = "Вкл.";
                    }
                }
            }
            // Row 2, call-log size, entered as a number.
            if (listView1.SelectedIndices.IndexOf(2) == 0)
            {
                string message =
                    "Введите новое значение числа записей в журнале вызовов.\nСтандартно: 300\nДиап: 300-1000\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // OK is the only button, so entry mode always starts. textBox1_KeyDown checks the
                // value against 300-1000 and writes it on Enter.
                if (result == DialogResult.OK)
                {
                    // Entry-mode lock shared by every typed or browsed row. The details, settings,
                    // help and exit menus and the list are disabled, and textBox1_KeyDown
                    // re-enables the same five when the input is accepted or left empty.
                    menuItem1.Enabled = false;
                    menuItem8.Enabled = false;
                    menuItem12.Enabled = false;
                    menuItem13.Enabled = false;
                    listView1.Enabled = false;
                    textBox1.Text = "";
                    textBox1.Show();
                    textBox1.BringToFront();
                }
            }
            // Row 3, animation. Yes writes 1 and No writes 0, the values Form1_Load maps.
            if (listView1.SelectedIndices.IndexOf(3) == 0)
            {
                string message = "Вы хотите включить анимирование?\nСтандартно: Нет\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key.OpenSubKey(@"System\GWE", true);
                    key.SetValue("Animate", 1);
                    listView1.FocusedItem.SubItems[1].Text = "Да";
                }
                if (result == DialogResult.No)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key.OpenSubKey(@"System\GWE", true);
                    key.SetValue("Animate", 0);
                    listView1.FocusedItem.SubItems[1].Text = "Нет";
                }
            }
            // Row 4. Yes writes 1 and No writes 0 to the same value Form1_Load reads.
            if (listView1.SelectedIndices.IndexOf(4) == 0)
            {
                string message =
                    "Вы хотите активировать твик отключения регистрации GPRS без надобности?\nСтандартно: Нет\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key.OpenSubKey(@"SOFTWARE\Microsoft\RIL", true);
                    key.SetValue("GPRSNOATTACH", 1);
                    listView1.FocusedItem.SubItems[1].Text = "Да";
                }
                if (result == DialogResult.No)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key.OpenSubKey(@"SOFTWARE\Microsoft\RIL", true);
                    key.SetValue("GPRSNOATTACH", 0);
                    listView1.FocusedItem.SubItems[1].Text = "Нет";
                }
            }
            // Row 5, the unsigned-program policy.
            if (listView1.SelectedIndices.IndexOf(5) == 0)
            {
                string message =
                    "Вы хотите активировать твик отключения предупреждения о неподписанных программах?\nСтандартно: Нет\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key.OpenSubKey(@"Security\Policies\Policies", true);
                    // Yes stores 1. No deletes the value instead of writing 0, and Form1_Load
                    // shows a missing value as Нет through its preset default.
                    key.SetValue("0000101a", 1);
                    listView1.FocusedItem.SubItems[1].Text = "Да";
                }
                if (result == DialogResult.No)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key.OpenSubKey(@"Security\Policies\Policies", true);
                    key.DeleteValue("0000101a", false);
                    listView1.FocusedItem.SubItems[1].Text = "Нет";
                }
            }
            // Row 6, Bluetooth after flight mode. It can be refused as unsupported.
            if (listView1.SelectedIndices.IndexOf(6) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Вы хотите активировать твик не включения Bluetooth при выходе из режима самолёта?\nСтандартно: Нет\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"System\CurrentControlSet\Control\Power\State", true);
                        // Inverted flag: 0 here means the tweak is on.
                        key.SetValue("Bluetooth", 0);
                        listView1.FocusedItem.SubItems[1].Text = "Да";
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"System\CurrentControlSet\Control\Power\State", true);
                        key.SetValue("Bluetooth", 1);
                        listView1.FocusedItem.SubItems[1].Text = "Нет";
                    }
                }
            }
            // Row 7, the outer-screen date format.
            if (listView1.SelectedIndices.IndexOf(7) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Вы хотите активировать твик добавления дня недели к дате?\nСтандартно: Нет\nПробл: при заходе в \"Настройка\"->\"Дата и время\" показывает \"Не удалось открыть параметры\". Восстанавливается при сбросе этого твика на стандартное значение.";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        // The two mode items are mutually exclusive (see menuItem15_Click and
                        // menuItem16_Click), so exactly one of these two blocks runs.
                        if (menuItem15.Checked)
                        {
                            key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key3.GetValue("Restart", -1).ToString() != "1")
                                key3.SetValue("Restart", 1);
                            key = key.OpenSubKey(@"nls\overrides", true);
                            // Safe mode writes a fixed format. The quoted ', ' inside it is
                            // literal text placed between the date and the short weekday name.
                            key.SetValue("SSDte", "dd.MM.yy', 'ddd");
                            listView1.FocusedItem.SubItems[1].Text = "Да";
                        }
                        if (menuItem16.Checked)
                        {
                            // Extended mode prefills textBox1 with the current format for editing.
                            // The Restart flag and the write happen only when Enter confirms
                            // non-empty text.
                            key = key.OpenSubKey(@"nls\overrides", true);
                            menuItem1.Enabled = false;
                            menuItem8.Enabled = false;
                            menuItem12.Enabled = false;
                            menuItem13.Enabled = false;
                            listView1.Enabled = false;
                            textBox1.Text = key.GetValue("SSDte", "").ToString();
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"nls\overrides", true);
                        // Writes the exact format that Form1_Load treats as off.
                        key.SetValue("SSDte", "dd.MM.yyyy");
                        listView1.FocusedItem.SubItems[1].Text = "Нет";
                    }
                }
            }
            // Row 8, startup and shutdown sounds.
            if (listView1.SelectedIndices.IndexOf(8) == 0)
            {
                string message =
                    "Вы хотите активировать твик отключения звуков включения и выключения?\nСтандартно: Нет\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    // Writes the on value for both the shutdown and the power-on sound. Form1_Load
                    // reads only the shutdown one.
                    key1 = key1.OpenSubKey(@"ControlPanel\Sounds\Shutdown", true);
                    key1.SetValue("on", 0);
                    key2 = key2.OpenSubKey(@"ControlPanel\Sounds\PowerOnWave", true);
                    key2.SetValue("on", 0);
                    listView1.FocusedItem.SubItems[1].Text = "Да";
                }
                if (result == DialogResult.No)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key1 = key1.OpenSubKey(@"ControlPanel\Sounds\Shutdown", true);
                    key1.SetValue("on", 1);
                    key2 = key2.OpenSubKey(@"ControlPanel\Sounds\PowerOnWave", true);
                    key2.SetValue("on", 1);
                    listView1.FocusedItem.SubItems[1].Text = "Нет";
                }
            }
            // Row 9, browser font size.
            if (listView1.SelectedIndices.IndexOf(9) == 0)
            {
                string message =
                    "Введите размер шрифта в Internet Explorer.\n1 - очень мелкий\n2 - мелкий\n3 - нормальный\n4 - крупный\n5 - очень крупный\nСтандартно: 3 - нормальный\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // textBox1_KeyDown converts the typed value (1-5) to the stored zero-based zoom.
                if (result == DialogResult.OK)
                {
                    menuItem1.Enabled = false;
                    menuItem8.Enabled = false;
                    menuItem12.Enabled = false;
                    menuItem13.Enabled = false;
                    listView1.Enabled = false;
                    textBox1.Text = "";
                    textBox1.Show();
                    textBox1.BringToFront();
                }
            }
            // Row 10, the outer-screen logo picked as a bitmap file.
            if (listView1.SelectedIndices.IndexOf(10) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Для того, чтобы установить логотип на внешний экран, у Вас должен быть bmp файл с разрешением 96x64. Нажмите \"Да\" для того, чтобы выбрать его.\nСтандартно: Выкл.\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    // Yes goes on only when a file exists at that fixed storage path. Otherwise
                    // nothing changes and no entry box opens.
                    if (result == DialogResult.Yes && System.IO.File.Exists(@"\Storage\windows\logo.bmp"))
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        menuItem1.Enabled = false;
                        menuItem8.Enabled = false;
                        menuItem12.Enabled = false;
                        menuItem13.Enabled = false;
                        listView1.Enabled = false;
                        textBox1.Text = "";
                        textBox1.Show();
                        textBox1.BringToFront();
                        // Browse setup for Form3: bitmap files from the root. The whole form is
                        // disabled while Form3 is open. textBox1 is shown empty first, and Enter
                        // there later stores its path as the logo and turns FlipLogo on.
                        filter = ".bmp";
                        folder = @"\";
                        Enabled = false;
                        System.Windows.Forms.Form form3 = new Form3(this);
                        form3.Show();
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key1 = key1.OpenSubKey(@"ControlPanel\ExternalLCD", true);
                        // No switches the logo off but leaves any stored bitmap path in place.
                        key1.SetValue("FlipLogo", 0);
                        listView1.Items[10].SubItems[1].Text = "Выкл.";
                    }
                }
            }
            // Row 11, the system code pages.
            if (listView1.SelectedIndices.IndexOf(11) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Вы хотите изменить кодировку в SMS в имени отправителя?\nСтандартно: Нет\nПробл: 1. в Windows Media Player вместо русских тегов - кракозябли.\n2. Возможно будут ещё.";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"nls", true);
                        // Yes sets both values to 866. No restores ACP to 1251 and keeps OCP at
                        // 866, so only ACP differs between the states, and that is the value
                        // Form1_Load checks.
                        key.SetValue("DefaultACP", 866);
                        key.SetValue("DefaultOCP", 866);
                        listView1.FocusedItem.SubItems[1].Text = "Вкл.";
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"nls", true);
                        key.SetValue("DefaultACP", 1251);
                        key.SetValue("DefaultOCP", 866);
                        listView1.FocusedItem.SubItems[1].Text = "Выкл.";
                    }
                }
            }
            // Row 12, the program for a long press of the camera key.
            if (listView1.SelectedIndices.IndexOf(12) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Вы хотите назначить программу на клавишу \"Камера\"?\nСтандартно: Нет\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        menuItem1.Enabled = false;
                        menuItem8.Enabled = false;
                        menuItem12.Enabled = false;
                        menuItem13.Enabled = false;
                        listView1.Enabled = false;
                        textBox1.Text = "";
                        textBox1.Show();
                        textBox1.BringToFront();
                        // Browse setup for a key assignment: executables from the root. Enter in
                        // textBox1 later stores the path in CameraCommandLine after checking that
                        // the file exists.
                        filter = ".exe";
                        folder = @"\";
                        Enabled = false;
                        System.Windows.Forms.Form form3 = new Form3(this);
                        form3.Show();
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"Drivers\BuiltIn\KeyBd", true);
                        // Writes back the stock camera program path, the exact text Form1_Load
                        // treats as off.
                        key.SetValue("CameraCommandLine", @"\Windows\camera.exe");
                        listView1.FocusedItem.SubItems[1].Text = "Выкл.";
                    }
                }
            }
            // Row 13, the program for a long press of the Home key. It follows the same flow as
            // row 12.
            if (listView1.SelectedIndices.IndexOf(13) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Вы хотите назначить программу на клавишу \"Домой\"?\nСтандартно: Нет\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        menuItem1.Enabled = false;
                        menuItem8.Enabled = false;
                        menuItem12.Enabled = false;
                        menuItem13.Enabled = false;
                        listView1.Enabled = false;
                        textBox1.Text = "";
                        textBox1.Show();
                        textBox1.BringToFront();
                        filter = ".exe";
                        folder = @"\";
                        Enabled = false;
                        System.Windows.Forms.Form form3 = new Form3(this);
                        form3.Show();
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"Drivers\BuiltIn\KeyBd", true);
                        // Writes back the stock Home key path that Form1_Load treats as off.
                        key.SetValue("HomeKeyAppName", @"\Windows\gotomww.exe");
                        listView1.FocusedItem.SubItems[1].Text = "Выкл.";
                    }
                }
            }
            // Row 14, Volume Up. It follows the same flow as rows 12 and 13.
            if (listView1.SelectedIndices.IndexOf(14) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Вы хотите назначить программу на клавишу \"Volume Up\"?\nСтандартно: Нет\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        menuItem1.Enabled = false;
                        menuItem8.Enabled = false;
                        menuItem12.Enabled = false;
                        menuItem13.Enabled = false;
                        listView1.Enabled = false;
                        textBox1.Text = "";
                        textBox1.Show();
                        textBox1.BringToFront();
                        filter = ".exe";
                        folder = @"\";
                        Enabled = false;
                        System.Windows.Forms.Form form3 = new Form3(this);
                        form3.Show();
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"Drivers\BuiltIn\KeyBd", true);
                        // Writes back the stock launcher path that Form1_Load treats as off.
                        key.SetValue("VSCommandLine", @"\Windows\VoiceSignalLauncher.exe");
                        listView1.FocusedItem.SubItems[1].Text = "Выкл.";
                    }
                }
            }
            // Row 15, shutdown delay.
            if (listView1.SelectedIndices.IndexOf(15) == 0)
            {
                string message =
                    "Вы хотите убрать задержку при включении/выключении телефона?\nСтандартно: Нет\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key.OpenSubKey(@"SOFTWARE\Microsoft\Splash Screen", true);
                    // Yes zeroes both shutdown timeouts and No restores both to 1280. Form1_Load
                    // reads only the carrier one.
                    key.SetValue("CarrierShutdownTimeout", 0);
                    key.SetValue("MSShutdownTimeout", 0);
                    listView1.FocusedItem.SubItems[1].Text = "Да";
                }
                if (result == DialogResult.No)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key.OpenSubKey(@"SOFTWARE\Microsoft\Splash Screen", true);
                    key.SetValue("CarrierShutdownTimeout", 1280);
                    key.SetValue("MSShutdownTimeout", 1280);
                    listView1.FocusedItem.SubItems[1].Text = "Нет";
                }
            }
            // Row 16, outer-screen backlight time in seconds.
            if (listView1.SelectedIndices.IndexOf(16) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Введите время горения подсветки внешнего экрана в секундах.\nСтандартно: 6 сек.\nПробл: нет.";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    // textBox1_KeyDown stores the seconds typed here as milliseconds, within a
                    // 5-60 range.
                    if (result == DialogResult.OK)
                    {
                        menuItem1.Enabled = false;
                        menuItem8.Enabled = false;
                        menuItem12.Enabled = false;
                        menuItem13.Enabled = false;
                        listView1.Enabled = false;
                        textBox1.Text = "";
                        textBox1.Show();
                        textBox1.BringToFront();
                    }
                }
            }
            // Row 17, the browser's default code page, kept per user.
            if (listView1.SelectedIndices.IndexOf(17) == 0)
            {
                string message = "Вы хотите изменить кодировку по умолчанию в IE на 1251?\nСтандартно: Нет\nПробл: нет";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key1 = key1.OpenSubKey("Software\\Microsoft\\Internet Explorer\\International", true);
                    // 1251 for Yes and 1252 for No, the two values Form1_Load maps.
                    key1.SetValue("Default_CodePage", 1251);
                    listView1.FocusedItem.SubItems[1].Text = "Да";
                }
                if (result == DialogResult.No)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key1 = key1.OpenSubKey("Software\\Microsoft\\Internet Explorer\\International", true);
                    key1.SetValue("Default_CodePage", 1252);
                    listView1.FocusedItem.SubItems[1].Text = "Нет";
                }
            }
            // Row 18, the share of memory for programs. A backup value records the original
            // setting while the tweak is on.
            if (listView1.SelectedIndices.IndexOf(18) == 0)
            {
                string message =
                    "Вы хотите увеличить количество одновременно открытых приложений?\nСтандартно: Нет\nПробл: нет";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    // Extended mode lets the user type a percentage. If the tweak is already on,
                    // the backup is restored and removed first, so the backup taken again in
                    // textBox1_KeyDown holds the original value rather than an earlier tweaked
                    // one.
                    if (menuItem16.Checked)
                    {
                        string message1 = "Введите в процентах количество памяти, выделяемой под приложения\n";
                        string caption1 = "Информация";
                        MessageBoxButtons buttons1 = MessageBoxButtons.OK;
                        MessageBox.Show(message1, caption1, buttons1,
                                        MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        menuItem1.Enabled = false;
                        menuItem8.Enabled = false;
                        menuItem12.Enabled = false;
                        menuItem13.Enabled = false;
                        listView1.Enabled = false;
                        if (listView1.FocusedItem.SubItems[1].Text == "Да")
                        {
                            key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key3.GetValue("Restart", -1).ToString() != "1")
                                key3.SetValue("Restart", 1);
                            key = key.OpenSubKey(@"SOFTWARE\Microsoft\Shell\LowMem", true);
                            // The backup is copied back before it is deleted. Reversing the two
                            // steps would lose the original value.
                            key.SetValue("ProgramMem", key.GetValue("ProgramMem_MPx220TW_Def"));
                            key.DeleteValue("ProgramMem_MPx220TW_Def");
                            listView1.FocusedItem.SubItems[1].Text = "Нет";
                        }
                        textBox1.Text = "";
                        textBox1.Show();
                        textBox1.BringToFront();
                    }
                    // Safe mode applies the fixed 96 only when the tweak is off. A second Yes
                    // while it is on changes nothing.
                    if (menuItem15.Checked)
                    {
                        if (listView1.FocusedItem.SubItems[1].Text == "Нет")
                        {
                            key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key3.GetValue("Restart", -1).ToString() != "1")
                                key3.SetValue("Restart", 1);
                            key = key.OpenSubKey(@"SOFTWARE\Microsoft\Shell\LowMem", true);
                            // Backup first, then overwrite, so the backup value holds the setting
                            // from before the tweak. Its presence is what Form1_Load treats as on.
                            key.SetValue("ProgramMem_MPx220TW_Def", key.GetValue("ProgramMem"));
                            key.SetValue("ProgramMem", 96);
                            listView1.FocusedItem.SubItems[1].Text = "Да";
                        }
                    }
                }
                if (result == DialogResult.No)
                {
                    // No undoes only an applied tweak: it restores ProgramMem from the backup and
                    // deletes the backup, which is the state Form1_Load shows as Нет.
                    if (listView1.FocusedItem.SubItems[1].Text == "Да")
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"SOFTWARE\Microsoft\Shell\LowMem", true);
                        key.SetValue("ProgramMem", key.GetValue("ProgramMem_MPx220TW_Def"));
                        key.DeleteValue("ProgramMem_MPx220TW_Def");
                        listView1.FocusedItem.SubItems[1].Text = "Нет";
                    }
                }
            }
            // Row 19, how long the volume box stays up, in milliseconds. The 10-30000 range is
            // checked on Enter.
            if (listView1.SelectedIndices.IndexOf(19) == 0)
            {
                string message =
                    "Введите время горения окошка \"Громкость\" в мс.\n1с=1000мс\nСтандартно: 5000мс\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.OK)
                {
                    menuItem1.Enabled = false;
                    menuItem8.Enabled = false;
                    menuItem12.Enabled = false;
                    menuItem13.Enabled = false;
                    listView1.Enabled = false;
                    textBox1.Text = "";
                    textBox1.Show();
                    textBox1.BringToFront();
                }
            }
            // Row 20, the next-character delay in milliseconds. The 10-3000 range is checked on
            // Enter.
            if (listView1.SelectedIndices.IndexOf(20) == 0)
            {
                string message =
                    "Введите время ожидания перед переходом на ввод следующего символа в мс.\nД/З: 10-3000 мс\nСтандартно: 1000 мс\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.OK)
                {
                    menuItem1.Enabled = false;
                    menuItem8.Enabled = false;
                    menuItem12.Enabled = false;
                    menuItem13.Enabled = false;
                    listView1.Enabled = false;
                    textBox1.Text = "";
                    textBox1.Show();
                    textBox1.BringToFront();
                }
            }
            // Row 21, the sound category for media files.
            if (listView1.SelectedIndices.IndexOf(21) == 0)
            {
                string message = "Вы хотите применить твик громкости midi и wav?\nСтандартно: Нет\nПробл: Не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key1 = key1.OpenSubKey(@"ControlPanel\Sounds\SystemDefault", true);
                    // Ring and System are the two category strings Form1_Load maps to Да and Нет.
                    key1.SetValue("Category", "Ring");
                    listView1.FocusedItem.SubItems[1].Text = "Да";
                }
                if (result == DialogResult.No)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key1 = key1.OpenSubKey(@"ControlPanel\Sounds\SystemDefault", true);
                    key1.SetValue("Category", "System");
                    listView1.FocusedItem.SubItems[1].Text = "Нет";
                }
            }
            // Row 22, the start-screen shortcut order. This row has no value column.
            if (listView1.SelectedIndices.IndexOf(22) == 0)
            {
                string message =
                    "Введите через обзор все ярлыки, которые вы бы хотели видеть на старовом экране при загрузке.\nПробл: не замечено";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // This row uses label1 instead of textBox1. The label is cleared and raised, the
                // list and menus are locked, and only the add-shortcut and OK actions are enabled.
                // menuItem4_Click opens Form3 on the Start Menu folder, and menuItem6_Click saves
                // the label's lines or cancels.
                if (result == DialogResult.OK)
                {
                    listView1.Enabled = false;
                    menuItem1.Enabled = false;
                    menuItem12.Enabled = false;
                    menuItem13.Enabled = false;
                    menuItem8.Enabled = false;
                    label1.Text = "";
                    label1.BringToFront();
                    menuItem4.Enabled = true;
                    menuItem6.Enabled = true;
                }
            }
            // Row 23, the Volume Down program, stored under a shell key.
            if (listView1.SelectedIndices.IndexOf(23) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Вы хотите назначить программу на клавишу \"Volume Down\"?\nСтандартно: Нет\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        menuItem1.Enabled = false;
                        menuItem8.Enabled = false;
                        menuItem12.Enabled = false;
                        menuItem13.Enabled = false;
                        listView1.Enabled = false;
                        textBox1.Text = "";
                        textBox1.Show();
                        textBox1.BringToFront();
                        // Browse setup for executables. textBox1_KeyDown stores the chosen path in
                        // double quotes.
                        filter = ".exe";
                        folder = @"\";
                        Enabled = false;
                        System.Windows.Forms.Form form3 = new Form3(this);
                        form3.Show();
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"SOFTWARE\Microsoft\Shell\Rai\:MSTNOTES", true);
                        // Writes back the stock string that Form1_Load treats as off.
                        key.SetValue("1", @":MSPOUTLOOK notes");
                        listView1.FocusedItem.SubItems[1].Text = "Выкл.";
                    }
                }
            }
            // Row 24, ClearType, kept per user.
            if (listView1.SelectedIndices.IndexOf(24) == 0)
            {
                string message = "Вы хотите отключить ClearType?\nСтандартно: Нет\nПробл: нет";
                string caption = "Изм. значения";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, caption, buttons,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    // key1 still holds the CurrentUser root at this point, so MainLCD is opened
                    // under CurrentUser, the hive Form1_Load reads it from. key is replaced by
                    // that subkey.
                    key = key1.OpenSubKey(@"ControlPanel\MainLCD", true);
                    key.SetValue("ClearType", 0);
                    listView1.FocusedItem.SubItems[1].Text = "Да";
                }
                if (result == DialogResult.No)
                {
                    key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key3.GetValue("Restart", -1).ToString() != "1")
                        key3.SetValue("Restart", 1);
                    key = key1.OpenSubKey(@"ControlPanel\MainLCD", true);
                    key.SetValue("ClearType", 1);
                    listView1.FocusedItem.SubItems[1].Text = "Нет";
                }
            }
            // Row 25, the program for a short press of the On/Off key.
            if (listView1.SelectedIndices.IndexOf(25) == 0)
            {
                if (listView1.FocusedItem.ImageIndex == 1)
                {
                    string message = "Этот твик не поддерживается Вашим телефоном!";
                    string caption = "Внимание";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string message =
                        "Вы хотите назначить программу на клавишу \"On\\Off\"?\nСтандартно: Нет\nПробл: не замечено";
                    string caption = "Изм. значения";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(message, caption, buttons,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        menuItem1.Enabled = false;
                        menuItem8.Enabled = false;
                        menuItem12.Enabled = false;
                        menuItem13.Enabled = false;
                        listView1.Enabled = false;
                        textBox1.Text = "";
                        textBox1.Show();
                        textBox1.BringToFront();
                        // Browse setup for executables. textBox1_KeyDown stores the chosen path in
                        // double quotes.
                        filter = ".exe";
                        folder = @"\";
                        Enabled = false;
                        System.Windows.Forms.Form form3 = new Form3(this);
                        form3.Show();
                    }
                    if (result == DialogResult.No)
                    {
                        key3 = key3.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key3.GetValue("Restart", -1).ToString() != "1")
                            key3.SetValue("Restart", 1);
                        key = key.OpenSubKey(@"SOFTWARE\Microsoft\Shell\Rai\:MSQuickApp", true);
                        // Writes back the stock program name that Form1_Load treats as off.
                        key.SetValue("1", "quickapp.exe");
                        listView1.FocusedItem.SubItems[1].Text = "Выкл.";
                    }
                }
            }
        } 
        #endregion

        #region textBox1_KeyPress_1 (событие - Нажата кнопка на textBox1.)
        /// <summary>
        /// Allows only digits and backspace (char 8) while a numeric row is selected: rows 2, 9,
        /// 16, 18, 19 and 20. Setting Handled drops the key before it reaches the box, so '7'
        /// passes while 'a' or '-' is dropped. Other rows, such as file paths and the date format,
        /// accept any character.
        /// </summary>
        private void textBox1_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (listView1.SelectedIndices.IndexOf(2) == 0 ||
                listView1.SelectedIndices.IndexOf(9) == 0 ||
                listView1.SelectedIndices.IndexOf(16) == 0 ||
                listView1.SelectedIndices.IndexOf(19) == 0 ||
                listView1.SelectedIndices.IndexOf(20) == 0 ||
                listView1.SelectedIndices.IndexOf(18) == 0)
            {
                // A minus sign is dropped as well, so the int.Parse calls in textBox1_KeyDown see
                // only digit strings. A digit string too long for int would still make int.Parse
                // throw, and that error ends up in Main's catch.
                if (e.KeyChar != 8 && (e.KeyChar > '9' || e.KeyChar < '0'))
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
        } 
        #endregion

        #region textBox1_KeyDown (событие - нажата клавиша определёна в textBox1)
        /// <summary>
        /// Ends entry mode on Enter: hides the box, then the block for the selected row checks and
        /// stores the text. Three outcomes recur. Empty text cancels and re-enables the UI without
        /// writing. Invalid text shows a warning and shows the box again, leaving the UI locked.
        /// Valid text sets the Restart flag, writes the value, refreshes the column and re-enables
        /// the UI. Any other key does nothing here.
        /// </summary>
        private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                // Hidden first, so every rejection path below has to show it again explicitly.
                textBox1.Hide();
                // Call-log size, row 2.
                if (listView1.SelectedIndices.IndexOf(2) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        // The filter in textBox1_KeyPress_1 means the text holds only digits. For
                        // example, 250 is rejected and 500 is accepted.
                        if (int.Parse(textBox1.Text) < 300 || int.Parse(textBox1.Text) > 1000)
                        {
                            string message = "Выход за границы диапазона!\nСтандартно: 300\nДиап: 300-1000";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            // Cleared and shown again so the user retypes. The menus stay locked
                            // because entry is not finished.
                            textBox1.Text = "";
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                        else
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.CurrentUser;
                            key1 = key1.OpenSubKey(@"ControlPanel\Phone", true);
                            key1.SetValue("CallHistoryMax", int.Parse(textBox1.Text));
                            // The column is refreshed by reading the value back from the registry,
                            // not by copying the typed text.
                            listView1.Items[2].SubItems[1].Text = key1.GetValue("CallHistoryMax", -1).ToString();
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Row 7. It reaches here only through extended mode, and the text is stored as the
                // date format exactly as typed.
                if (listView1.SelectedIndices.IndexOf(7) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        RegistryKey key = Registry.LocalMachine;
                        key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                        if (key.GetValue("Restart", -1).ToString() != "1")
                            key.SetValue("Restart", 1);
                        RegistryKey key1 = Registry.LocalMachine;
                        key1 = key1.OpenSubKey(@"nls\overrides", true);
                        key1.SetValue("SSDte", textBox1.Text);
                        listView1.FocusedItem.SubItems[1].Text = "Да";
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Browser font size, row 9.
                if (listView1.SelectedIndices.IndexOf(9) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        // Accepts 1-5 and stores one less: typing 1 stores 0 and typing 5 stores
                        // 4. The column adds 1 back when it reads the value again.
                        if (int.Parse(textBox1.Text) < 1 || int.Parse(textBox1.Text) > 5)
                        {
                            string message = "Выход за границы диапазона!\nСтандартно: 3\nДиап: 1-5";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Text = "";
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                        else
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.CurrentUser;
                            key1 = key1.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main", true);
                            key1.SetValue("ZoomSetting", int.Parse(textBox1.Text) - 1);
                            listView1.Items[9].SubItems[1].Text =
                                (int.Parse(key1.GetValue("ZoomSetting", -1).ToString()) + 1).ToString();
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Logo path, row 10.
                if (listView1.SelectedIndices.IndexOf(10) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        // Path rows check only that the file exists. A missing file keeps the text
                        // so the user can correct it, whereas the numeric rows clear it.
                        if (System.IO.File.Exists(textBox1.Text))
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.CurrentUser;
                            key1 = key1.OpenSubKey(@"ControlPanel\ExternalLCD", true);
                            // Stores the bitmap path and switches the logo on in the same step.
                            key1.SetValue("LogoBitmap", textBox1.Text);
                            key1.SetValue("FlipLogo", 1);
                            listView1.Items[10].SubItems[1].Text = "Вкл.";
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                        else
                        {
                            string message = "Файл не найден: укажите файл снова!";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Camera key path, row 12.
                if (listView1.SelectedIndices.IndexOf(12) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        if (System.IO.File.Exists(textBox1.Text))
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.LocalMachine;
                            key1 = key1.OpenSubKey(@"Drivers\BuiltIn\KeyBd", true);
                            // Stored as typed, without quotes, unlike rows 23 and 25.
                            key1.SetValue("CameraCommandLine", textBox1.Text);
                            listView1.FocusedItem.SubItems[1].Text = "Вкл.";
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                        else
                        {
                            string message = "Файл не найден: укажите файл снова!";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Home key path, row 13.
                if (listView1.SelectedIndices.IndexOf(13) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        if (System.IO.File.Exists(textBox1.Text))
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.LocalMachine;
                            key1 = key1.OpenSubKey(@"Drivers\BuiltIn\KeyBd", true);
                            key1.SetValue("HomeKeyAppName", textBox1.Text);
                            listView1.FocusedItem.SubItems[1].Text = "Вкл.";
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                        else
                        {
                            string message = "Файл не найден: укажите файл снова!";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Volume Up path, row 14.
                if (listView1.SelectedIndices.IndexOf(14) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        if (System.IO.File.Exists(textBox1.Text))
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.LocalMachine;
                            key1 = key1.OpenSubKey(@"Drivers\BuiltIn\KeyBd", true);
                            key1.SetValue("VSCommandLine", textBox1.Text);
                            listView1.FocusedItem.SubItems[1].Text = "Вкл.";
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                        else
                        {
                            string message = "Файл не найден: укажите файл снова!";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Backlight time in seconds, row 16.
                if (listView1.SelectedIndices.IndexOf(16) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        // Accepts 5-60 seconds and stores them times 1000: typing 6 stores 6000,
                        // and the column shows 6000 / 1000 = 6.
                        if (int.Parse(textBox1.Text) < 5 || int.Parse(textBox1.Text) > 60)
                        {
                            string message = "Выход за границы диапазона!\nСтандартно: 6 сек\nДиап: 5-60 сек";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Text = "";
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                        else
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.CurrentUser;
                            key1 = key1.OpenSubKey(@"ControlPanel\Backlight", true);
                            key1.SetValue("CMCS_SLCDTimeout", (int.Parse(textBox1.Text) * 1000));
                            listView1.Items[16].SubItems[1].Text =
                                (int.Parse(key1.GetValue("CMCS_SLCDTimeout", -1).ToString()) / 1000).ToString();
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Memory percentage, row 18, in extended mode.
                if (listView1.SelectedIndices.IndexOf(18) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        // Accepts 10-99 percent. The backup and the write happen only when the
                        // column reads Нет. If the tweak was on, extended mode's Yes branch has
                        // already restored the original and set Нет, so the backup taken here is
                        // of the untouched value.
                        if (int.Parse(textBox1.Text) < 10 || int.Parse(textBox1.Text) > 99)
                        {
                            string message = "Выход за границы диапазона!\nСтандартно: 70%\nДиап: 10-99%";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Text = "";
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                        else
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.LocalMachine;
                            if (listView1.FocusedItem.SubItems[1].Text == "Нет")
                            {
                                key1 = key1.OpenSubKey(@"SOFTWARE\Microsoft\Shell\LowMem", true);
                                // Backup before overwrite, as in the safe-mode branch.
                                key1.SetValue("ProgramMem_MPx220TW_Def", key1.GetValue("ProgramMem"));
                                key1.SetValue("ProgramMem", int.Parse(textBox1.Text));
                                listView1.FocusedItem.SubItems[1].Text = "Да";
                            }
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Volume box time in milliseconds, row 19.
                if (listView1.SelectedIndices.IndexOf(19) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        if (int.Parse(textBox1.Text) < 10 || int.Parse(textBox1.Text) > 30000)
                        {
                            string message = "Выход за границы диапазона!\nСтандартно: 5000мс\nДиап: 10-30000мс\n1с=1000мс";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Text = "";
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                        else
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.CurrentUser;
                            key1 = key1.OpenSubKey(@"ControlPanel\Accessibility", true);
                            key1.SetValue("SHBoxTimeout", int.Parse(textBox1.Text));
                            listView1.Items[19].SubItems[1].Text = key1.GetValue("SHBoxTimeout", -1).ToString();
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Next-character delay in milliseconds, row 20.
                if (listView1.SelectedIndices.IndexOf(20) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        if (int.Parse(textBox1.Text) < 10 || int.Parse(textBox1.Text) > 3000)
                        {
                            string message = "Выход за границы диапазона!\nСтандартно: 1000мс\nДиап: 10-3000мс\n1с=1000мс";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Text = "";
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                        else
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.CurrentUser;
                            key1 = key1.OpenSubKey(@"ControlPanel\Accessibility", true);
                            key1.SetValue("CharTimeout", int.Parse(textBox1.Text));
                            listView1.Items[20].SubItems[1].Text = key1.GetValue("CharTimeout", -1).ToString();
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // Volume Down program path, row 23.
                if (listView1.SelectedIndices.IndexOf(23) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        if (System.IO.File.Exists(textBox1.Text))
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.LocalMachine;
                            key1 = key1.OpenSubKey(@"SOFTWARE\Microsoft\Shell\Rai\:MSTNOTES", true);
                            // Stored wrapped in double quotes, so a path P is saved as "P". The
                            // three keyboard-driver values above are stored without quotes.
                            key1.SetValue("1", "\""+textBox1.Text + "\"");
                            listView1.FocusedItem.SubItems[1].Text = "Вкл.";
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                        else
                        {
                            string message = "Файл не найден: укажите файл снова!";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
                // On/Off key program path, row 25. It is quoted in the same way as row 23.
                if (listView1.SelectedIndices.IndexOf(25) == 0)
                {
                    if (textBox1.Text != "")
                    {
                        if (System.IO.File.Exists(textBox1.Text))
                        {
                            RegistryKey key = Registry.LocalMachine;
                            key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                            if (key.GetValue("Restart", -1).ToString() != "1")
                                key.SetValue("Restart", 1);
                            RegistryKey key1 = Registry.LocalMachine;
                            key1 = key1.OpenSubKey(@"SOFTWARE\Microsoft\Shell\Rai\:MSQuickApp", true);
                            key1.SetValue("1", "\""+textBox1.Text + "\"");
                            listView1.FocusedItem.SubItems[1].Text = "Вкл.";
                            menuItem1.Enabled = true;
                            menuItem8.Enabled = true;
                            menuItem12.Enabled = true;
                            menuItem13.Enabled = true;
                            listView1.Enabled = true;
                        }
                        else
                        {
                            string message = "Файл не найден: укажите файл снова!";
                            string caption = "Внимание!";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(message, caption, buttons,
                                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            textBox1.Show();
                            textBox1.BringToFront();
                        }
                    }
                    else
                    {
                        menuItem1.Enabled = true;
                        menuItem8.Enabled = true;
                        menuItem12.Enabled = true;
                        menuItem13.Enabled = true;
                        listView1.Enabled = true;
                    }
                }
            }
        }
        #endregion

        #region textBox1_GotFocus (событие - textBox1 в фокусе)

		/// <summary>
		/// Switches the native input mode to numbers whenever the box gains focus for one of the
		/// numeric rows, the same six rows that textBox1_KeyPress_1 filters. The single | evaluates
		/// all six tests and gives the same result as || here, because none of them has side
		/// effects.
		/// </summary>
		private void textBox1_GotFocus(object sender, System.EventArgs e)
		{
			if (listView1.SelectedIndices.IndexOf(2)==0|listView1.SelectedIndices.IndexOf(9)==0|listView1.SelectedIndices.IndexOf(16)==0|listView1.SelectedIndices.IndexOf(19)==0|listView1.SelectedIndices.IndexOf(20)==0|listView1.SelectedIndices.IndexOf(18)==0) 
            {
                SetInputMode(textBox1, InputMode.Numbers); 
            }
		}
        #endregion


        #region menuItem4_Click (MenuItem - Добавить ярлык)
        /// <summary>
        /// Add-shortcut action, enabled only while the start-screen row is being edited. It sets
        /// the browse folder to the Start Menu and the filter to .lnk, sets param, disables the
        /// whole form and opens Form3 with this form.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
		{
		    folder = @"\Storage\windows\Start Menu";
		    filter = ".lnk";
		    param = true;
			Enabled = false;
			System.Windows.Forms.Form form3 = new Form3(this);
			form3.Show();
		} 
        #endregion

        #region menuItem6_Click (MenuItem - OK)
        /// <summary>
        /// OK action for the start-screen row. It acts only while row 22 is selected. Non-empty
        /// label text is saved and empty text saves nothing. Both paths restore the list and menus,
        /// lower label1, raise the list and disable add-shortcut and OK again.
        /// </summary>
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            if (listView1.SelectedIndices.IndexOf(22) == 0)
            {
                if (label1.Text != "")
                {
                    RegistryKey key = Registry.LocalMachine;
                    key = key.CreateSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true);
                    if (key.GetValue("Restart", -1).ToString() != "1")
                        key.SetValue("Restart", 1);
                    RegistryKey key1 = Registry.CurrentUser;
                    key1 = key1.OpenSubKey(@"Software\Microsoft\Shell\StartMRU", true);
                    // The label is split on '\n' into an ordered multi-string: "a\nb" becomes the
                    // two entries "a" and "b", and a trailing newline would add an empty last
                    // entry.
                    key1.SetValue("InitialOrder", label1.Text.Split('\n'), RegistryValueKind.MultiString);
                    listView1.Enabled = true;
                    menuItem1.Enabled = true;
                    menuItem12.Enabled = true;
                    menuItem13.Enabled = true;
                    menuItem4.Enabled = false;
                    menuItem8.Enabled = true;
                    label1.SendToBack();
                    listView1.BringToFront();
                    menuItem6.Enabled = false;
                }
                else
                {
                    listView1.Enabled = true;
                    menuItem1.Enabled = true;
                    menuItem12.Enabled = true;
                    menuItem13.Enabled = true;
                    menuItem4.Enabled = false;
                    menuItem8.Enabled = true;
                    label1.SendToBack();
                    listView1.BringToFront();
                    menuItem6.Enabled = false;
                }
            }
        } 
        #endregion

        #region menuItem18_Click (MenuItem - Помощь)
        /// <summary>
        /// Legend for the abbreviations used in the description and prompt texts.
        /// </summary>
        private void menuItem18_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(
                "Д/З - допустимые значения\nСтандартно - стандартное значение\nДиап - допустимый диапазон значений\nПробл - проблемы, которые могут возникнуть после установки твика",
                "Помощь", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk,
                System.Windows.Forms.MessageBoxDefaultButton.Button1);
        }
        #endregion

        #region menuItem19_Click (MenuItem - О программе)
        /// <summary>
        /// Opens a new Form2 without blocking this form.
        /// </summary>
        private void menuItem19_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Form f1 = new Form2();
            f1.Show();
        } 
        #endregion

        #region menuItem15_Click (MenuItem - Безопасный)
        /// <summary>
        /// Safe mode is the default, checked in InitializeComponent. Checking one mode item always
        /// unchecks the other, and ItemActivate relies on that to run exactly one mode branch for
        /// rows 7 and 18.
        /// </summary>
        private void menuItem15_Click(object sender, EventArgs e)
        {
            menuItem15.Checked = true;
            menuItem16.Checked = false;
        } 
        #endregion

        #region menuItem16_Click (MenuItem - Расширенный)
        /// <summary>
        /// Extended mode. The warning appears only when switching from safe mode, not when extended
        /// mode is already selected.
        /// </summary>
        private void menuItem16_Click(object sender, EventArgs e)
        {
            if (menuItem15.Checked == true)
            {
                MessageBox.Show("Установлен расширенный режим. Пожалуйста, используйте его возможности с умом, чтобы не прийти к ХР!", "Внимание!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
            menuItem16.Checked = true;
            menuItem15.Checked = false;
        }
        #endregion
        
        private void menuItem11_Click(object sender, EventArgs e)
        {

        }

        private void menuItem10_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Opens a new Form4 without blocking this form, from the help submenu item wired to this
        /// handler.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            Form f1 = new Form4();
            f1.Show();
        }


    }
}
