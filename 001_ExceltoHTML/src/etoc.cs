using System;
using System.Reflection;
using System.Windows.Forms;

namespace Excel_to_HTML
{
  /// <summary>
  /// etoh.exe: the add-in writes a data file into this program's folder and starts it with that
  /// file's name.
  /// </summary>
  public class etoc
  {
    public bool charge = false;   //ご利用者登録済み
    public string UTRUE = "TRUE"; //ﾃﾞｰﾀﾌｧｲﾙ上の真

    /// <summary>
    /// 登録メニューが閉じたら、Mainのメッセージループを終える。
    /// </summary>
    public void closeForm(object sender, System.EventArgs e)
    {
      Application.ExitThread();
    }

    [STAThread]
    static void Main(string[] args)
    {
      etoc app = new etoc();
      string ini = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\etoh.ini";

      etoc_auth ea = new etoc_auth();
      ea.app = app;
      bool ini_found = System.IO.File.Exists(ini);
      ea.auth(ini);
      if(!ini_found)
      {
        Application.Run();  //until the entry menu closes
      }
      app.charge = ea.auth_ans;

      php_output po = new php_output();
      po.app = app;
      po.ipath = args[0];
      if(po.po())
      {
        po.congratulations();
      }
      po.del_etc_data();
    }
  }//class etoc
}//namespace Excel_to_HTML
