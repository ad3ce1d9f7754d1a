/*
 * Drives Form1 end to end through reflection. The constructor empties both registry roots, starts
 * a WinForms timer that answers message boxes, and shows a fresh Form1. Each test queues answers
 * with Reply, directly or through Start, Activate or Menu, before the action that raises the
 * boxes. The timer takes one answer per new box and records the box text in shown, so assertions
 * read shown.Last() or count entries. Rows, menu items and text box handlers are reached by field
 * or method name through Get and Raise. Run executes a whole program on a second thread that has
 * its own answering timer but shares the same queue and record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Microsoft.Win32;
using MPx220_Tweaker;
using Xunit;

// Работа программы на свежем телефоне-заглушке: перед каждым тестом реестр
// стирается (заглушка OpenNETCF снова создаёт ключи телефона из phone.reg), и Form1
// запускается, как её запускает Main; окна сообщений отвечаются по таймеру.
public class Form1Tests : IDisposable
{
    /// <summary>
    /// Covers public and private, instance and static members, so Get, Raise, the msgbox_text
    /// lookup and the Main lookup find members whatever their access.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>
    /// Box texts in the order the boxes were answered; a box that stays open for several ticks is
    /// recorded only once.
    /// </summary>
    readonly List<string> shown = new List<string>();
    /// <summary>
    /// Shared with the timer that Run starts on its own thread, so answers queued inside a Run
    /// delegate are taken from this same queue.
    /// </summary>
    readonly Queue<DialogResult> replies = new Queue<DialogResult>();
    readonly Timer timer;
    /// <summary>
    /// The last box given a reply; it keeps a box that is still closing from being recorded and
    /// answered again on later ticks.
    /// </summary>
    Form answered;
    /// <summary>
    /// Reassigned after each Start, so List, Enter and Menu act on the newest window.
    /// </summary>
    Form1 form;

    public Form1Tests()
    {
        // Deleting every subkey leaves both roots empty, so the next read of the stub's
        // LocalMachine or CurrentUser recreates all stock phone keys; no value or
        // ShowStartupDialog flag survives from an earlier test.
        foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
            foreach (string name in root.GetSubKeyNames())
                root.DeleteSubKeyTree(name);
        // The timer is started before Start so that it is already ticking inside the modal loop of
        // the start-up warning.
        timer = Answer();
        form = Start();
    }

    public void Dispose()
    {
        // The timer is stopped first so it cannot tick while forms are being disposed; OpenForms
        // is copied to a list because disposing a form removes it from that collection during the
        // loop.
        timer.Stop();
        foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            open.Dispose();
    }

    // Ответы на окна сообщений этого потока: по очереди, иначе OK
    Timer Answer()
    {
        Timer answering = new Timer();
        // Ticks every 20 ms, and each tick handles at most one box.
        answering.Interval = 20;
        answering.Tick += delegate
        {
            // The box form is found by its type name because the class is not public;
            // LastOrDefault takes the most recently opened one, so a box raised while another is
            // open is answered first.
            Form box = Application.OpenForms.Cast<Form>().LastOrDefault(open => open.GetType().Name == "MessageBoxForm");
            if (box == null || box == answered)
                return;
            answered = box;
            shown.Add((string)box.GetType().GetField("msgbox_text", Any).GetValue(box));
            // Setting DialogResult closes the modal box, and MessageBox.Show returns this value.
            // For example, with replies holding [Yes], the first new box gets Yes and any later
            // box gets OK.
            box.DialogResult = replies.Count > 0 ? replies.Dequeue() : DialogResult.OK;
        };
        answering.Start();
        return answering;
    }

    Form1 Start(params DialogResult[] answers)
    {
        Form1 started = new Form1();
        // Answers are queued before Show, which raises Load, where the start-up boxes appear.
        Reply(answers);
        started.Show();
        return started;
    }

    // Отдельный запуск программы на своём потоке: её выход не задевает поток теста
    Exception Run(Action program)
    {
        Exception error = null;
        Thread thread = new Thread(delegate()
        {
            // A WinForms timer ticks on the thread that created it, so the new thread needs its
            // own timer; that timer still uses this instance's shown, replies and answered.
            Answer();
            // Record.Exception catches whatever the program throws, so the exception is handed
            // back to the test instead of ending the thread.
            error = Record.Exception(program);
        });
        thread.Start();
        thread.Join();
        Application.DoEvents(); // выход программы (WM_QUIT) не должен остаться в очереди теста
        return error;
    }

    void Reply(params DialogResult[] answers)
    {
        foreach (DialogResult answer in answers)
            replies.Enqueue(answer);
    }

    static T Get<T>(object owner, string field)
    {
        // A wrong field name makes GetField return null, so the call fails with
        // NullReferenceException.
        return (T)owner.GetType().GetField(field, Any).GetValue(owner);
    }

    static void Raise(Control control, string method, EventArgs e)
    {
        // Calls a protected On... method directly so the event runs without real input; exceptions
        // thrown by the handler arrive wrapped in TargetInvocationException.
        control.GetType().GetMethod(method, Any).Invoke(control, new object[] { e });
    }

    ListView List { get { return Get<ListView>(form, "listView1"); } }

    /// <summary>
    /// The last entry of OpenForms is taken as the newest window, for example Form3 after a browse
    /// tweak or Form4 after the Donate item.
    /// </summary>
    static Form Top { get { return Application.OpenForms[Application.OpenForms.Count - 1]; } }

    string Row(int row)
    {
        // Column 1 holds the value as displayed, such as "Да", "Вкл." or "300".
        return List.Items[row].SubItems[1].Text;
    }

    void Select(int row)
    {
        // Clearing first leaves exactly one selected row; focus is set as well, so the row is
        // current both by selection and by focus.
        List.SelectedItems.Clear();
        List.Items[row].Selected = true;
        List.Items[row].Focused = true;
    }

    void Activate(int row, params DialogResult[] answers)
    {
        Select(row);
        Reply(answers);
        // Answers are queued before the event is raised, because the boxes appear inside this
        // call.
        Raise(List, "OnItemActivate", EventArgs.Empty);
    }

    void Menu(string item, params DialogResult[] answers)
    {
        Reply(answers);
        // PerformClick runs the Click handler synchronously, so the boxes it shows use the answers
        // queued just before.
        Get<MenuItem>(form, item).PerformClick();
    }

    void Enter(string text)
    {
        form.textBox1.Text = text;
        // The text is set directly, and then Enter is passed to OnKeyDown, which submits the
        // field. An empty text closes the field without writing anything, as the range test
        // checks.
        Raise(form.textBox1, "OnKeyDown", new KeyEventArgs(Keys.Enter));
    }

    // Выбор в обзоре (Form3): папки по очереди, затем файл
    void Browse(params string[] names)
    {
        Form3 browser = (Form3)Top;
        foreach (string name in names)
        {
            // Folder names end in a backslash, and ".." goes up one level. Choosing a file closes
            // Form3 and fills Form1's text box, as the tests below assert.
            Get<ListBox>(browser, "listBox1").SelectedItem = name;
            Get<MenuItem>(browser, "menuItem1").PerformClick();
        }
    }

    static object Value(RegistryKey root, string key, string name)
    {
        // Opens the key read-only and gives null for a missing value; a missing key throws
        // NullReferenceException.
        return root.OpenSubKey(key).GetValue(name);
    }

    static object Restart
    {
        // Null before any change, 1 after a tweak is written, and 0 after the exit path has
        // handled the restart offer.
        get { return Value(Registry.LocalMachine, @"SOFTWARE\ZALREFEN\MPx220 Tweaker", "Restart"); }
    }

    [Fact]
    public void StartWarnsOnceThenListsThePhonesValues()
    {
        // The start-up warning was raised by the constructor's Start. Because ShowStartupDialog is
        // then 1, the second Start shows no warning and shown keeps one entry.
        Assert.StartsWith("Внимание! Данная программа была написана для Motorola MPx220", shown[0]);
        Assert.Equal(1, Value(Registry.LocalMachine, @"SOFTWARE\ZALREFEN\MPx220 Tweaker", "ShowStartupDialog"));
        Assert.Equal(new[] { "Нет", "Вкл.", "300", "3", "6", "Выкл.", "Нет" },
            new[] { Row(0), Row(1), Row(2), Row(9), Row(16), Row(23), Row(24) });
        Assert.Null(Restart);
        form = Start();
        Assert.Single(shown);
    }

    [Fact]
    public void CancelAtTheWarningQuits()
    {
        // Removing the flag makes the warning appear again on the next start.
        Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZALREFEN\MPx220 Tweaker", true).DeleteValue("ShowStartupDialog");
        Form1 cancelled = null;
        Run(delegate
        {
            cancelled = new Form1();
            // Cancel is queued for the warning, the only box this start shows.
            Reply(DialogResult.Cancel);
            cancelled.Show(); // Mono: форма, закрытая во время Load, не создаётся до конца
        });
        Assert.True(cancelled.IsDisposed);
        // After a cancel the form is disposed and the flag is not written. The next Start
        // therefore warns again, is answered OK here, and the program still works.
        Assert.Null(Value(Registry.LocalMachine, @"SOFTWARE\ZALREFEN\MPx220 Tweaker", "ShowStartupDialog"));
        form = Start(DialogResult.OK);
        Activate(3, DialogResult.Yes);
        Assert.Equal("Да", Row(3));
    }

    [Fact]
    public void OtherPhonesGetIconsAndRefuseUnsupportedTweaks()
    {
        // OEMINFO feeds the stub's OemInfo. It is cleared in finally, so later tests see the
        // default MPx220 even if Start throws.
        Environment.SetEnvironmentVariable("OEMINFO", "HTC Tornado");
        try
        {
            form = Start();
        }
        finally
        {
            Environment.SetEnvironmentVariable("OEMINFO", null);
        }
        // Rows 0, 1, 10, 16, 23 and 25 get image index 1, and row 2 gets 0. Row 0 is then refused
        // with a message and writes nothing under the camera key, while row 3 still works.
        Assert.Equal(new[] { 1, 1, 0, 1, 1, 1, 1 }, new[] { 0, 1, 2, 10, 16, 23, 25 }.Select(i => List.Items[i].ImageIndex));
        Activate(0);
        Assert.Equal("Этот твик не поддерживается Вашим телефоном!", shown.Last());
        Assert.Null(Value(Registry.LocalMachine, @"SOFTWARE\Arcsoft\Camera", "Saturation"));
        Activate(3, DialogResult.Yes);
        Assert.Equal("Да", Row(3));
    }

    [Fact]
    public void DetailsDescribeTheTweakAndTheAssignedProgram()
    {
        Select(9);
        // menuItem1 describes the selected row. For row 12 the description also names the program
        // currently assigned, here the stock camera.exe.
        Menu("menuItem1");
        Assert.StartsWith("Установка размера шрифта в Internet Explorer.", shown.Last());
        Select(12);
        Menu("menuItem1");
        Assert.Contains(@"Текущее значение: \Windows\camera.exe", shown.Last());
    }

    [Fact]
    public void YesAndNoWriteTheTweakAndSetTheRestartFlag()
    {
        // Yes writes 1 and No writes 0 to the same value, and the row text follows each change.
        Activate(3, DialogResult.Yes);
        Assert.Equal(1, Value(Registry.LocalMachine, @"System\GWE", "Animate"));
        Assert.Equal("Да", Row(3));
        Assert.Equal(1, Restart);
        Activate(3, DialogResult.No);
        Assert.Equal(0, Value(Registry.LocalMachine, @"System\GWE", "Animate"));
        Assert.Equal("Нет", Row(3));
    }

    [Fact]
    public void CameraAndPolicyNoOnAStockPhoneAndClearTypeUnderTheUser()
    {
        // On a stock phone, No is accepted for rows 0 and 5. For row 24, Yes writes ClearType = 0
        // under CurrentUser, so the stored value is the inverse of the answer.
        Activate(0, DialogResult.No);
        Assert.Equal("Нет", Row(0));
        Activate(5, DialogResult.No);
        Assert.Equal("Нет", Row(5));
        Activate(24, DialogResult.Yes);
        Assert.Equal(0, Value(Registry.CurrentUser, @"ControlPanel\MainLCD", "ClearType"));
        Assert.Equal("Да", Row(24));
    }

    [Fact]
    public void TypedValueIsWrittenAndShown()
    {
        // Row 2 opens the text field instead of a Yes/No box. 500 lies within 300..1000, so it is
        // written as a number under CurrentUser and the restart flag is set.
        Activate(2);
        Assert.True(form.textBox1.Visible);
        Raise(form.textBox1, "OnGotFocus", EventArgs.Empty);
        Enter("500");
        Assert.False(form.textBox1.Visible);
        Assert.Equal(500, Value(Registry.CurrentUser, @"ControlPanel\Phone", "CallHistoryMax"));
        Assert.Equal("500", Row(2));
        Assert.Equal(1, Restart);
    }

    /// <summary>
    /// Each case gives a row, its inclusive bounds and its stock text. For example, row 2 with
    /// 300..1000 rejects 299 and 1001 and keeps "300", then accepts 300 and 1000.
    /// </summary>
    [Theory]
    [InlineData(2, 300, 1000, "300")]
    [InlineData(9, 1, 5, "3")]
    [InlineData(16, 5, 60, "6")]
    [InlineData(19, 10, 30000, "5000")]
    [InlineData(20, 10, 3000, "1000")]
    public void RangeBoundsEmptyFieldAndDigitFilter(int row, int low, int high, string stock)
    {
        foreach (int outside in new[] { low - 1, high + 1 })
        {
            Activate(row);
            Enter(outside.ToString());
            Assert.StartsWith("Выход за границы диапазона!", shown.Last());
            // After a rejection the field stays open; the empty entry then closes it, and the row
            // keeps its stock value.
            Assert.True(form.textBox1.Visible);
            Enter("");
            Assert.False(form.textBox1.Visible);
            Assert.Equal(stock, Row(row));
        }
        foreach (int inside in new[] { low, high })
        {
            Activate(row);
            Enter(inside.ToString());
            Assert.Equal(inside.ToString(), Row(row));
        }
        Activate(row);
        // Handled = true means the key is blocked: letters are blocked, while digits and backspace
        // pass.
        Assert.Equal(new[] { true, true, false, false }, new[] { 'a', 'x', '7', '\b' }.Select(key =>
        {
            KeyPressEventArgs press = new KeyPressEventArgs(key);
            Raise(form.textBox1, "OnKeyPress", press);
            return press.Handled;
        }));
    }

    [Fact]
    public void ExtendedModeTypesTheDateFormatAndMemoryPercent()
    {
        // Outside extended mode, Yes on row 7 writes a fixed date format. Row 18 writes 96 for Yes
        // and 70 for No, and no text field opens.
        Activate(7, DialogResult.Yes);
        Activate(18, DialogResult.Yes);
        Assert.Equal("dd.MM.yy', 'ddd", Value(Registry.LocalMachine, @"nls\overrides", "SSDte"));
        Assert.Equal(96, Value(Registry.LocalMachine, @"SOFTWARE\Microsoft\Shell\LowMem", "ProgramMem"));
        Activate(18, DialogResult.No);
        Assert.Equal(70, Value(Registry.LocalMachine, @"SOFTWARE\Microsoft\Shell\LowMem", "ProgramMem"));
        Assert.False(form.textBox1.Visible);

        // After menuItem16, 15, 16 the notice has appeared twice; a further menuItem16 leaves the
        // count at two, so that click shows no notice.
        Menu("menuItem16");
        Menu("menuItem15");
        Menu("menuItem16");
        Assert.Equal(2, shown.Count(text => text.StartsWith("Установлен расширенный режим.")));
        Menu("menuItem16");
        Assert.Equal(2, shown.Count(text => text.StartsWith("Установлен расширенный режим.")));

        // In extended mode, row 7 opens the field filled with the stored format. Letters are not
        // blocked there, so any typed format is written as is.
        Activate(7, DialogResult.Yes);
        Assert.Equal("dd.MM.yy', 'ddd", form.textBox1.Text);
        KeyPressEventArgs press = new KeyPressEventArgs('d');
        Raise(form.textBox1, "OnKeyPress", press);
        Assert.False(press.Handled);
        Enter("ddd dd.MM");
        Assert.Equal("ddd dd.MM", Value(Registry.LocalMachine, @"nls\overrides", "SSDte"));
        // 9 and 100 are rejected, giving two range messages, and 10 is accepted and written.
        foreach (string percent in new[] { "9", "100", "10" })
        {
            Activate(18, DialogResult.Yes);
            Enter(percent);
        }
        Assert.Equal(2, shown.Count(text => text.StartsWith("Выход за границы диапазона!")));
        Assert.Equal(10, Value(Registry.LocalMachine, @"SOFTWARE\Microsoft\Shell\LowMem", "ProgramMem"));
        Assert.Equal("Да", Row(18));

        // With SSDte deleted the field opens empty, and a restarted form reads ProgramMem 10 back
        // as "Да" for row 18.
        Registry.LocalMachine.OpenSubKey(@"nls\overrides", true).DeleteValue("SSDte");
        Activate(7, DialogResult.Yes);
        Assert.Equal("", form.textBox1.Text);
        form = Start();
        Assert.Equal("Да", Row(18));
    }

    [Fact]
    public void ProgramOnAKeyIsChosenInTheBrowserAndWritten()
    {
        // The browser lists folders and .exe files, so notes.txt must not appear while tool.exe
        // must.
        Directory.CreateDirectory(@"\Storage\Program Files\Tools");
        File.WriteAllText(@"\Storage\Program Files\Tools\tool.exe", "");
        File.WriteAllText(@"\Storage\Program Files\Tools\notes.txt", "");
        Activate(13, DialogResult.Yes);
        // Form1 stays disabled while Form3 is open and is enabled again once a file is chosen.
        Assert.False(form.Enabled);
        Browse(@"Storage\", @"Program Files\", @"Tools\");
        ListBox.ObjectCollection items = Get<ListBox>(Top, "listBox1").Items;
        Assert.Equal("..", items[0]);
        Assert.Contains("tool.exe", items.Cast<object>());
        Assert.DoesNotContain("notes.txt", items.Cast<object>());
        Browse("..", @"Tools\", "tool.exe");
        Assert.True(form.Enabled);
        Assert.Equal(@"\Storage\Program Files\Tools\tool.exe", form.textBox1.Text);
        // Entering the chosen path writes it as HomeKeyAppName and shows the row as on.
        Enter(form.textBox1.Text);
        Assert.Equal(@"\Storage\Program Files\Tools\tool.exe", Value(Registry.LocalMachine, @"Drivers\BuiltIn\KeyBd", "HomeKeyAppName"));
        Assert.Equal("Вкл.", Row(13));

        Activate(23, DialogResult.Yes);
        Browse(@"Storage\", @"Program Files\", @"Tools\", "tool.exe");
        Enter(form.textBox1.Text);
        // Row 23 stores the chosen path wrapped in double quotes.
        Assert.Equal("\"\\Storage\\Program Files\\Tools\\tool.exe\"", Value(Registry.LocalMachine, @"SOFTWARE\Microsoft\Shell\Rai\:MSTNOTES", "1"));

        Activate(13, DialogResult.No);
        // No restores the stock \Windows\gotomww.exe.
        Assert.Equal(@"\Windows\gotomww.exe", Value(Registry.LocalMachine, @"Drivers\BuiltIn\KeyBd", "HomeKeyAppName"));
        Assert.Equal("Выкл.", Row(13));
    }

    [Fact]
    public void MissingFileIsRefusedAndTheLogoNeedsLogoBmp()
    {
        Activate(12, DialogResult.Yes);
        // Form3's menuItem2 leaves the browser. A typed path that does not exist is then refused,
        // the field stays open, and the camera key keeps its stock value.
        Get<MenuItem>(Top, "menuItem2").PerformClick();
        Enter(@"\Storage\nothing.exe");
        Assert.Equal("Файл не найден: укажите файл снова!", shown.Last());
        Assert.True(form.textBox1.Visible);
        Assert.Equal(@"\Windows\camera.exe", Value(Registry.LocalMachine, @"Drivers\BuiltIn\KeyBd", "CameraCommandLine"));
        Enter("");

        Directory.CreateDirectory(@"\Storage\windows");
        string logo = @"\Storage\windows\logo.bmp";
        // Any logo.bmp already on the machine is saved and restored in finally, because the test
        // deletes and recreates that file.
        byte[] users = File.Exists(logo) ? File.ReadAllBytes(logo) : null;
        try
        {
            File.Delete(logo);
            // Without logo.bmp, Yes on row 10 opens no browser, so Form1 stays enabled.
            Activate(10, DialogResult.Yes);
            Assert.True(form.Enabled);
            File.WriteAllText(logo, "");
            Activate(10, DialogResult.Yes);
            Browse(@"Storage\", @"windows\", "logo.bmp");
            Enter(form.textBox1.Text);
        }
        finally
        {
            File.Delete(logo);
            if (users != null)
                File.WriteAllBytes(logo, users);
        }
        Assert.Equal(@"\Storage\windows\logo.bmp", Value(Registry.CurrentUser, @"ControlPanel\ExternalLCD", "LogoBitmap"));
        Assert.Equal("Вкл.", Row(10));
        Activate(10, DialogResult.No);
        // No writes FlipLogo = 0.
        Assert.Equal(0, Value(Registry.CurrentUser, @"ControlPanel\ExternalLCD", "FlipLogo"));
    }

    [Fact]
    public void StartScreenShortcutsAreWrittenAsAStringArray()
    {
        Directory.CreateDirectory(@"\Storage\windows\Start Menu\Games");
        File.WriteAllText(@"\Storage\windows\Start Menu\Pocket Outlook.LNK", "");
        File.WriteAllText(@"\Storage\windows\Start Menu\Games\Solitaire.lnk", "");
        // Row 22 builds a list: each menuItem4 opens the browser at Start Menu for one more
        // shortcut, and menuItem6 saves the picks in order as a string array.
        Activate(22);
        Menu("menuItem4");
        Browse("Pocket Outlook.LNK");
        Menu("menuItem4");
        Browse(@"Games\", "Solitaire.lnk");
        Assert.False(Form1.param);
        Menu("menuItem6");
        Assert.Equal(new[] { @"\Storage\windows\Start Menu\Pocket Outlook.LNK", @"\Storage\windows\Start Menu\Games\Solitaire.lnk" },
            Value(Registry.CurrentUser, @"Software\Microsoft\Shell\StartMRU", "InitialOrder"));
        // Saving enables the list again.
        Assert.True(List.Enabled);
    }

    [Fact]
    public void HelpDonateAndAbout()
    {
        // menuItem18 shows help in a box; menuItem3 opens the Donate window and menuItem19 opens
        // Form2, each ending on top of OpenForms.
        Menu("menuItem18");
        Assert.StartsWith("Д/З - допустимые значения", shown.Last());
        Menu("menuItem3");
        Assert.IsType<Form4>(Top);
        Menu("menuItem19");
        Assert.IsType<Form2>(Top);
    }

    [Fact]
    public void ExitOffersARestartOnlyAfterAChange()
    {
        // With no change, exit closes the form without any box, so shown holds only the start-up
        // warning.
        Menu("menuItem13");
        Assert.True(form.IsDisposed);
        Assert.Single(shown);

        form = Start();
        Activate(3, DialogResult.Yes);
        // Yes accepts the restart offer; the restart message is shown and the flag is reset to 0.
        Menu("menuItem13", DialogResult.Yes);
        Assert.StartsWith("Для принятия изменений рекомендуется перезагрузить телефон.", shown.Last());
        Assert.True(form.IsDisposed);
        Assert.Equal(0, Restart);

        // quickreset.exe beside the assembly is moved away and put back in finally. The restart
        // attempt then reports it missing, while the flag is still reset and the form still
        // closes.
        string quickreset = Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "quickreset.exe");
        File.Move(quickreset, quickreset + ".away");
        try
        {
            form = Start();
            Activate(3, DialogResult.No);
            Menu("menuItem13", DialogResult.Yes);
        }
        finally
        {
            File.Move(quickreset + ".away", quickreset);
        }
        Assert.Equal("Файл \"quickreset.exe\" не найден, перезагрузка не удалась :(", shown.Last());
        Assert.True(form.IsDisposed);
        Assert.Equal(0, Restart);
    }

    [Fact]
    public void UnexpectedErrorIsShownLoggedAndEndsTheProgram()
    {
        string log = Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "MPx220_Tweaker_Error.log");
        // The log is deleted so that its content can only come from this run.
        File.Delete(log);
        // Main: в поле вводится "x" и Enter из очереди сообщений
        Exception error = Run(delegate
        {
            EventHandler typeX = null;
            typeX = delegate
            {
                // The handler removes itself first so it runs once, after Main's loop has shown
                // Form1.
                Application.Idle -= typeX;
                form = (Form1)Top;
                Activate(9);
                form.textBox1.Text = "x";
                Type xplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
                Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
                // The internal XplatUI.PostMessage queues message 0x100, the Windows WM_KEYDOWN,
                // with Enter, so the key passes through Main's message loop instead of a direct
                // Raise.
                xplatUI.GetMethod("PostMessage", Any, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null).Invoke(null,
                    new object[] { form.textBox1.Handle, Enum.ToObject(msg, 0x100), (IntPtr)Keys.Enter, IntPtr.Zero });
            };
            Application.Idle += typeX;
            typeof(Form1).GetMethod("Main", Any).Invoke(null, null);
        });
        // Invoke wraps the exception from Main, so the inner FormatException from parsing "x" is
        // checked; the error box and the log are then checked after the exception has left Main.
        Assert.True(error.InnerException is FormatException, error.ToString());
        Assert.StartsWith("Возникла непредвиденная ошибка!", shown.Last());
        Assert.Contains("MPx220 Tweaker v.1.0 log start", File.ReadAllText(log));
        Assert.Contains("at MPx220_Tweaker.Form1.textBox1_KeyDown", File.ReadAllText(log));
    }
}
