/*
 * Checks whether the ini file written during registration still matches this machine. It reads the
 * file's first line, unscrambles it three characters at a time and pulls out the d-tagged section.
 * That section is compared with a value recomputed from the file's creation time and the system
 * directory's creation time held in hidden_pass. hidden_pass is filled by the constructor, so it
 * is ready before auth runs. A mismatch deletes the file and shows an error; a missing file opens
 * the entry menu form instead, passing it ini, hidden_pass and app.
 */
using System;

namespace Excel_to_HTML
{
  public class etoc_auth
  {
    private string ini_date = "";
    /// <summary>
    /// Result of the last auth call; it keeps its previous value when the file was missing and the
    /// entry menu was shown.
    /// </summary>
    public bool auth_ans = false;
    public string hidden_pass;
    public etoc app;

    public etoc_auth()
    {
      sysdirtime();
    }

    private void sysdirtime()
    {
      // Creation time of the system directory as yyyyMMddhhmmss text, falling back to the root
      // path when SystemDirectory is empty. Validation mixes it into the date code, and start_auth
      // passes it on to the entry menu.
      hidden_pass = System.IO.Directory.GetCreationTime(System.Environment.SystemDirectory == "" ? "/" : System.Environment.SystemDirectory).ToString("yyyyMMddhhmmss");
    }

    public void auth(string ini)
    {
      if(System.IO.File.Exists(ini))
      {
        auth_ans = hidden_ini_auth(ini);
        if(!auth_ans)
        {
          ini_delete(ini);
          System.Windows.Forms.MessageBox.Show("0001:認証データが不正です。\n原因が不明な場合は、下記よりご連絡ください。\n[Excel_to_HTML]→[ヘルプ]→[Excel_to_HTMLホームページ]","Serious Error!");
        }
      }
      else
      {
        // With no ini file yet, registration starts through the entry menu and auth_ans is left
        // unchanged.
        start_auth(ini);
      }//ini.file not found
    }


    private void start_auth(string ini)
    {
      etoc_entry_menu em = new etoc_entry_menu();
      em.ini = ini;
      em.hidden_pass=hidden_pass; 
      em.app = app;
      // app must be non-null at this point, because its closeForm method is bound to the form's
      // Closed event.
      em.Closed+=new System.EventHandler(app.closeForm);
      em.Show();
    }


    /// <summary>
    /// 認証データ取得メソッド
    /// </summary>
    /// <param name="ini">iniファイルのパス</param>
    /// <returns>iniファイルの1行目</returns>
    private string hidden_auth(string ini)
    {
      string readText;
      try
      {
      	using (System.IO.StreamReader sr = new System.IO.StreamReader(ini, System.Text.Encoding.Default))
        {
      	  // Only the first line is read; auth_reentry writes the encoded data without line breaks.
      	  readText = sr.ReadLine();
      	}
      }
      catch(Exception exception)
      {
      	// On a read failure the exception text is returned in place of the file data.
      	readText = exception.ToString();
      }
      return readText;
    }



    private bool hidden_ini_auth(string ini)
    {
      ini_date = System.IO.Directory.GetCreationTime(ini).ToString("yyyyMMddhhmmss");
      // Decoding must come before the section lookup, because get_initime expects plain text with
      // tag letters.
      string readText = dec(hidden_auth(ini));
      readText = get_initime(readText);

      string ini_readText = System.IO.Directory.GetCreationTime(ini).ToString("yyyyMMddhhmmss");
      // Uses the same formula as auth_reentry.button_ok_Click, recomputed from the file's current
      // creation time. Any change to that time or to hidden_pass gives a different hex string.
      Int64 auth_date = Convert.ToInt64(ini_readText.Substring(0,4));
      auth_date *= Convert.ToInt64(ini_readText.Substring(4,2));
      auth_date *= Convert.ToInt64(ini_readText.Substring(6,2));
      auth_date += Convert.ToInt64(ini_readText.Substring(8,6));
      auth_date *= Convert.ToInt64(hidden_pass.Substring(0,4));
      auth_date *= Convert.ToInt64(hidden_pass.Substring(4,2));
      auth_date *= Convert.ToInt64(hidden_pass.Substring(6,2));
      auth_date += Convert.ToInt64(hidden_pass.Substring(8,6));
      ini_readText = Convert.ToString(auth_date,16);
      // The file is accepted only when the stored d payload equals the recomputed hex text
      // exactly. get_initime's error string can never match, because the hex text contains only
      // digits and a to f.
      if(readText==ini_readText)
      {
        return true;
      }
      return false;
    }


    private void ini_delete(string ini)
    {
      System.IO.File.Delete(ini);
    }


    /// <summary>
    /// Downloads a page, decodes it as Shift_JIS and prints it to the console; nothing else in this
    /// class calls it.
    /// </summary>
    public void test_get_html()
    {
      // Create the web request.
      System.Net.WebClient client = new System.Net.WebClient();

      // Get the response FromUrl 	

      System.IO.Stream receiveStream = client.OpenRead("http://auth-service.example/Excel_to_HTML/db/?t=0");

      //system.io.stream to string 
      System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
      System.IO.StreamReader sr = new System.IO.StreamReader(receiveStream, enc);
      string retVal = sr.ReadToEnd();
      sr.Close();
      receiveStream.Close();
      Console.WriteLine(retVal);
    }


    /// <summary>
    /// Walks the tagged sections in order: a skips one character, c and e skip their payload using
    /// the lowest-first length digits, and d returns its payload. Any other letter, a digit count
    /// outside 1 to 15, or running off the end yields the string error. For c241 the size is 2 and
    /// the length is 4 + 1×16 = 20, so 20 characters are skipped.
    /// </summary>
    private string get_initime(string data)
    {
      int count = 0,n=0;
      int size=0;
      int buff = 1;
      string str = "";
      while(count<data.Length)
      {
        str = data.Substring(count++,1);
        switch(str)
        {
          // The end marker is ar, so the letter after a is skipped.
          case "a":
            count++;
            break;
          case "c":
            size = Convert.ToInt32(data.Substring(count++,1),16);
            if(size<1 || size>15)return "error";
            buff = Convert.ToInt32(data.Substring(count++,1),16);
            n = 1;
            for(int i=1;i<size;i++)
            {
              n*=16;
              buff += Convert.ToInt32(data.Substring(count++,1),16)*n;
            }
            count+=buff;
           break;
          case "e":
            size = Convert.ToInt32(data.Substring(count++,1),16);
            if(size<1 || size>15)return "error";
            buff = Convert.ToInt32(data.Substring(count++,1),16);
            n = 1;
            for(int i=1;i<size;i++)
            {
              n*=16;
              buff += Convert.ToInt32(data.Substring(count++,1),16)*n;
            }
            count+=buff;
           break;
          case "d":
            size = Convert.ToInt32(data.Substring(count++,1),16);
            if(size<1 || size>15)return "error";
            buff = Convert.ToInt32(data.Substring(count++,1),16);
            n = 1;
            for(int i=1;i<size;i++)
            {
              n*=16;
              buff += Convert.ToInt32(data.Substring(count++,1),16)*n;
            }
            // Returns the date code without reading any r section or end marker that follows it.
            return data.Substring(count,buff);
          default:
            return "error";
        }//switch
      }//while(count<data.Length)
      return "error";
    }


    /// <summary>
    /// Turns each three-character group back into one character, stepping through the input three
    /// characters at a time.
    /// </summary>
    private string dec(string data)
    {
      string retstr = "";
      int count = 0;

      while(count<data.Length)
      {
        retstr += decode(data.Substring(count,3));
        count+=3;
      }

      return retstr;
    }


//character decoder
    private char decode(string data)
    {
      // The first digit is the selector chosen by fundation and the next two are the shifted code;
      // each case applies the opposite shift and wraps back. For 0fe: 254 - 155 = 99, which is c.
      int num = Convert.ToInt32(data.Substring(0,1),16);
      int attr = Convert.ToInt32(data.Substring(1,2),16);

      switch(num)
      {
        //0
        case 0:
        attr -= 155;
        if(attr<0)
        attr+=256;
        break;

        //1
        case 1:
        attr = (attr/2);
        break;

        //2
        case 2:
        attr -= 202;
        if(attr<0)
        attr+=256;
        break;

        //3
        case 3:
        attr += 187;
        if(attr>256)
        attr-=256;
        break;

        //4
        case 4:
        attr +=54;
        if(attr>256)
        attr-=256;
        break;

        //5
        case 5:
        attr = ((attr-1)/2);
        break;

        //6
        case 6:
        attr += 221;
        if(attr>256)
        attr-=256;
        break;

        //7
        case 7:
        attr += 192;
        if(attr>256)
        attr-=256;
        break;

        //8
        case 8:
        attr -= 97;
        if(attr<0)
        attr+=256;
        break;

        //9
        case 9:
        attr -= 243;
        if(attr<0)
        attr+=256;
        break;

        //10
        case 10:
        attr -= 145;
        if(attr<0)
        attr+=256;
        break;

        //11
        case 11:
        attr += 123;
        if(attr>256)
        attr-=256;
        break;

        //12
        case 12:
        attr -= 172;
        if(attr<0)
        attr+=256;
        break;

        //13
        case 13:
        attr += 231;
        if(attr>256)
        attr-=256;
        break;

        //14
        case 14:
        attr += 183;
        if(attr>256)
        attr-=256;
        break;

        //normal values
        default:
        attr -= 208;
        if(attr<0)
        attr+=256;
        break;
      }

      return (char)attr;
    }

  }//class etoc_auth
}//namespace Excel_to_HTML
