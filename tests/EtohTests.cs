/*
 * Drives the converter and its registration path with xUnit. Each test works in a new temporary
 * folder that InFolder makes the current directory. Ui.Messages closes each message box and
 * records its text, so tests can assert on what the user would have been told. RefusingServer
 * answers every registration request with a refusal, so no test reaches a real service.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Excel_to_HTML;
using Xunit;

public class EtohTests
{
    /// <summary>
    /// Judging by the assertions, Ad appears only in unregistered output and Search only in
    /// registered output.
    /// </summary>
    const string Ad = "j.vcads.com/servlet/referral";
    const string Search = "function primary_key_search(";

    /// <summary>
    /// Copies the README's example into a folder of the test's own, with the output folder that
    /// it names, and returns the name that etoh.exe is given: relative to the program's folder,
    /// as the program joins the two.
    /// </summary>
    static string Example(string dir)
    {
        string data = Path.Combine(dir, "etoh_data.txt");
        // The example data file is copied from beside the test assembly, so each test converts its
        // own copy.
        File.Copy(Path.Combine(Path.GetDirectoryName(typeof(EtohTests).Assembly.Location), "etoh_data.txt"), data);
        Directory.CreateDirectory(Path.Combine(dir, "php_out"));
        string program = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        // The trailing slash makes the program folder the base rather than its parent, so C:\bin/
        // and C:\t\x\etoh_data.txt give ../t/x/etoh_data.txt. MakeRelativeUri escapes characters
        // such as spaces, so the result is unescaped back into a plain path.
        return Uri.UnescapeDataString(new Uri(program + "/").MakeRelativeUri(new Uri(data)).OriginalString);
    }

    static string Output(string dir, string file)
    {
        return File.ReadAllText(Path.Combine(dir, "php_out", file));
    }

    static void InFolder(string dir, Action action)
    {
        string saved = Environment.CurrentDirectory;
        // The finally block restores the saved directory before deleting, so the folder is no
        // longer the process's working directory when Directory.Delete removes it.
        Environment.CurrentDirectory = dir;
        try { action(); }
        finally { Environment.CurrentDirectory = saved; Directory.Delete(dir, true); }
    }

    [Fact]
    public void StartWithoutRegistrationShowsTheMenuThenConvertsUnregistered()
    {
        string dir = Ui.TempFolder();
        InFolder(dir, () =>
        {
            string name = Example(dir);
            etoc_entry_menu menu = null;
            // Main is private and static, so it is invoked by reflection. The timer ticks every 50
            // ms, and the menu == null guard makes it click cancel only on the first entry menu it
            // sees, not again on a later tick while that menu is still open.
            var said = Ui.Messages(
                () => typeof(etoc).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { name } }),
                f => { if (f is etoc_entry_menu && menu == null) { menu = (etoc_entry_menu)f; Ui.Click(f, "button_cancel"); } });

            Assert.NotNull(menu);
            Assert.EndsWith("\\etoh.ini", menu.ini);
            // The one message box is the closing notice, which lists the three generated files.
            Assert.Single(said);
            Assert.Contains("\nfruit.php\nindex.php\ntop.php\n", said[0]);
            string sheet = Output(dir, "fruit.php");
            Assert.Contains("normal_print($career,$lines,$cpf,$data[0][$career]", sheet);
            Assert.Contains("    $lines = 2;", sheet);
            Assert.Contains(Ad, sheet);
            Assert.DoesNotContain(Search, sheet);
            Assert.Contains("echo \"<th>品名</th>\\n\";", sheet);
            Assert.Contains("include_once('http://localhost/php_out/' . rawurlencode($dbp)", Output(dir, "index.php"));
            Assert.Contains("include('http://localhost/php_out/index.php' . $tempdata);", Output(dir, "top.php"));
            Assert.False(File.Exists(Path.Combine(dir, "etoh_data.txt")));
        });
    }

    [Fact]
    public void RegisteredConversionHasTheSearchAndNoAds()
    {
        string dir = Ui.TempFolder();
        InFolder(dir, () =>
        {
            // Setting charge directly skips Main and etoc_auth. Without the congratulations call,
            // no message box needs answering.
            var po = new php_output { app = new etoc { charge = true }, ipath = Example(dir) };
            po.po();
            string sheet = Output(dir, "fruit.php");
            Assert.Contains(Search, sheet);
            Assert.DoesNotContain(Ad, sheet);
            Assert.DoesNotContain("valuecommerce", sheet);
            Assert.Contains("$sp  = $_GET['sp'];", Output(dir, "index.php"));
            Assert.Contains("$sp  = $_GET['sp'];", Output(dir, "top.php"));
        });
    }

    [Fact]
    public void IniWithWrongContentsIsDeleted()
    {
        string dir = Ui.TempFolder();
        InFolder(dir, () =>
        {
            string ini = Path.Combine(dir, "etoh.ini");
            // These 12 characters are not valid registration contents. auth must reject them,
            // delete the file and report one message starting with 0001.
            File.WriteAllText(ini, "0123456789ab");
            var auth = new etoc_auth { app = new etoc() };
            var said = Ui.Messages(() => auth.auth(ini));
            Assert.False(auth.auth_ans);
            Assert.False(File.Exists(ini));
            Assert.Single(said);
            Assert.StartsWith("0001:", said[0]);
        });
    }

    static auth_reentry Registration(string dir, string serial, string email, string code)
    {
        // hidden_pass is taken from a fresh etoc_auth so the form uses the program's own value.
        // Show is used instead of ShowDialog so the test can fill in the text boxes.
        var form = new auth_reentry { ini = Path.Combine(dir, "etoh.ini"), hidden_pass = new etoc_auth().hidden_pass, app = new etoc() };
        form.Show();
        Ui.Find<TextBox>(form, "textBox1").Text = serial;
        Ui.Find<TextBox>(form, "textBox2").Text = email;
        Ui.Find<TextBox>(form, "textBox3").Text = code;
        return form;
    }

    [Fact]
    public void RegistrationNeedsSerialCodeAndEmail()
    {
        string dir = Ui.TempFolder();
        using (var server = new RefusingServer())
        InFolder(dir, () =>
        {
            // One form lacks the serial and the other lacks the email. In both cases the code is
            // empty, yet the message names only serial and email as required.
            foreach (var form in new[] { Registration(dir, "", "user@example.com", ""), Registration(dir, "SERIAL-0001", "", "") })
            using (form)
            {
                var said = Ui.Messages(() => Ui.Click(form, "button_ok"));
                Assert.Equal(new[] { "シリアルコード、Emailアドレスは必須項目です。" }, said);
            }
            // A failed check must stop before any request is made.
            Assert.Empty(server.Requests);
        });
    }

    [Fact]
    public void RefusedRegistrationLeavesNoIni()
    {
        string dir = Ui.TempFolder();
        using (var server = new RefusingServer())
        InFolder(dir, () =>
        {
            using (var form = Registration(dir, "SERIAL-0001", "user@example.com", "1234"))
            {
                var said = Ui.Messages(() => Ui.Click(form, "button_ok"));
                Assert.Single(said);
                Assert.StartsWith("ご利用者登録に失敗しました。", said[0]);
            }
            Assert.False(File.Exists(Path.Combine(dir, "etoh.ini")));
            // Because the request goes through the proxy, its first line carries the absolute URL
            // of the registration service.
            Assert.StartsWith("GET http://auth-service.example/cgi/php/ethauth_access/index.php?data=", Assert.Single(server.Requests));
        });
    }
}
