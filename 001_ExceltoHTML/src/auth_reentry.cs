/*
 * Collects a serial code, an email address and an optional re-registration code, packs each into a
 * tagged, length-prefixed string, scrambles it one character at a time with fundation, and sends
 * the result to a registration server as a query parameter. When a re-registration code is typed,
 * the serial, email and a date code are also written to the ini file. The date code is built from
 * the file's new creation time and hidden_pass. When the code is blank, only serial and email are
 * sent, and on success the user is told a code was mailed. Each section is a tag letter, a hex
 * digit count, the length's hex digits lowest first, then the text. A reply that does not begin
 * with true deletes the ini file through del_etc_data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Excel_to_HTML
{
	/// <summary>
	/// ご利用者再登録フォームです。
	/// </summary>
	public class auth_reentry : System.Windows.Forms.Form
	{
    /// <summary>
    /// Reference to the owning application object; it is stored here but not read by this class's
    /// own methods.
    /// </summary>
    public etoc app;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Button button_cancel;
		/// <summary>
		/// Path of the ini file that button_ok_Click deletes, recreates and appends encoded data
		/// to; it must be set before OK is clicked.
		/// </summary>
		public string ini = "";
		/// <summary>
		/// Timestamp text in yyyyMMddhhmmss form that is mixed into the date code; its first 14
		/// characters must be digits or the Convert.ToInt64 calls in button_ok_Click throw.
		/// </summary>
		public string hidden_pass="";
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public auth_reentry()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(auth_reentry));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.button_ok = new System.Windows.Forms.Button();
			this.button_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(520, 56);
			this.label1.TabIndex = 0;
			this.label1.Text = "以前ご利用になっていたシリアルコード、Emailアドレスと、\nご利用者再登録用コードを入力して下さい。\nご利用者再登録コードがわからない場合は空白のままでけっこうです。\nその際"+
				"、登録されているEmailアドレスへご利用者再登録用コードが送信されます。";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.label2.Location = new System.Drawing.Point(8, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "シリアルコード";
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.Location = new System.Drawing.Point(128, 72);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(312, 19);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.label3.Location = new System.Drawing.Point(8, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "E-mailアドレス";
			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.Color.White;
			this.textBox2.Location = new System.Drawing.Point(128, 104);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(312, 19);
			this.textBox2.TabIndex = 4;
			this.textBox2.Text = "";
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.label4.Location = new System.Drawing.Point(8, 144);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "ご利用者再登録コード";
			// 
			// textBox3
			// 
			this.textBox3.BackColor = System.Drawing.Color.White;
			this.textBox3.Location = new System.Drawing.Point(128, 136);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(312, 19);
			this.textBox3.TabIndex = 6;
			this.textBox3.Text = "";
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.label5.Location = new System.Drawing.Point(8, 168);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(432, 24);
			this.label5.TabIndex = 7;
			this.label5.Text = "すぐにご登録されない場合は、[キャンセル]をクリックして下さい。\nただし、ご利用者登録をされる" +
        "まで、一部機能は制限させて頂きます。";
			// 
			// button_ok
			// 
			this.button_ok.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.button_ok.Location = new System.Drawing.Point(288, 200);
			this.button_ok.Name = "button_ok";
			this.button_ok.TabIndex = 8;
			this.button_ok.Text = "ご登録";
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// button_cancel
			// 
			this.button_cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.button_cancel.Location = new System.Drawing.Point(368, 200);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.TabIndex = 9;
			this.button_cancel.Text = "キャンセル";
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// auth_reentry
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ClientSize = new System.Drawing.Size(448, 229);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "auth_reentry";
			this.Text = "Excel_to_HTML ご利用者再登録フォーム";
			this.ResumeLayout(false);
		}
		#endregion

    /// <summary>
    /// cansel button
    /// </summary>
    private void button_cancel_Click(object sender, System.EventArgs e)
    {
      // Cancellation needs a Yes in the confirmation box; on No the form stays open and nothing is
      // written.
      if(System.Windows.Forms.MessageBox.Show("ご利用者登録を行わない場合、一部機能が制限されます。\nご利用者登録をキャンセルしてよろしいですか？","ご利用者登録を中断しますか？",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.Yes)
      {
        System.Windows.Forms.MessageBox.Show("ご利用者登録を中断します。\n再度登録を行う際は、メニューの[Excel_to_HTML]→[ヘルプ]→[ご利用者登録情報]を参照ください。","確認");
        this.Close();
      }
    }

    /// <summary>
    /// send registration data
    /// </summary>
    private void button_ok_Click(object sender, System.EventArgs e)
    {
      // Serial code and email are required; the re-registration code may be left blank.
      if(textBox1.Text=="" || textBox2.Text=="")
      {
        System.Windows.Forms.MessageBox.Show("シリアルコード、Emailアドレスは必須項目です。","caution");
        return;
      }
      bool reent_ent = false;
      // A blank re-registration code means a request for a new code, so no date code, no file
      // content and no r section are produced.
      if(textBox3.Text==""){reent_ent=true;}
      System.IO.StreamWriter sr = null;

      //file
      if(System.IO.File.Exists(ini) )
      {
        // Any previous ini file is removed so the file created below gets a fresh creation time,
        // which is what the date code is built from.
        System.IO.File.Delete(ini);
      }

      //serial code
      string hidden_code = "";
      // Counts the hex digits of the length by subtracting 16, 256, 4096 and so on until the value
      // goes negative. A length of 20 goes 20, then 4, then -252, giving len 2; a length of 0
      // still gives 1.
      Int64 serial_hidden = textBox1.Text.Length;//serial code length
      int len=0;
      int serial_len = 1;
      while(serial_hidden>=0)
      {
        serial_hidden -= serial_len*16;
        len++;
        serial_len = serial_len * 16;
      }
      // Section header: the tag letter c, followed by the digit count as a single hex digit.
      hidden_code = "c" + Convert.ToString(len,16);
      serial_hidden = textBox1.Text.Length;//serial code length
      // Appends the length's hex digits lowest first. For a length of 20 this appends 4 and then
      // 1, so the header reads c241 before the serial text. A zero length appends no digits.
      while(serial_hidden>0)
      {
        hidden_code += Convert.ToString((Int64)(serial_hidden%16),16);//size add
          serial_hidden -= serial_hidden%16;
          if(serial_hidden>=16){serial_hidden/=16;}
      }
      hidden_code += textBox1.Text;//apand serial code

      //email address
      serial_hidden = textBox2.Text.Length;//email address length
      len=0;
      serial_len = 1;
      while(serial_hidden>=0)
      {
        serial_hidden -= serial_len*16;
        len++;
        serial_len = serial_len * 16;
      }
      // Same layout with the tag letter e for the email address.
      hidden_code = hidden_code + "e" + Convert.ToString(len,16);
      serial_hidden = textBox2.Text.Length;//email address length
      while(serial_hidden>0)
      {
        hidden_code += Convert.ToString((Int64)(serial_hidden%16),16);//size add
        serial_hidden -= serial_hidden%16;
        if(serial_hidden>=16){serial_hidden/=16;}
      }
      hidden_code += textBox2.Text;//apand email address


      //date code
      System.Int64 auth_date;
      // Only a full re-registration writes the ini file and derives the date code from it.
      if(reent_ent==false)
      {
        try
        {
          // Creates an empty file (append flag false) so it exists before its creation time is
          // read. An exception is reported by its type name and processing continues.
          using(sr = new System.IO.StreamWriter( ini , false, System.Text.Encoding.Default)) //append flag false
          {
            sr.Write("");
          }
        }
        catch(Exception ex)
        {
          System.Windows.Forms.MessageBox.Show(ex.GetType().FullName);
        }

        //auth_date make
        string ini_readText = System.IO.Directory.GetCreationTime(ini).ToString("yyyyMMddhhmmss");
        // Mixes both timestamps. For the file time it takes year times month times day, plus the
        // hhmmss digits read as one number. That result is multiplied by hidden_pass's year, month
        // and day, and its hhmmss number is added. etoc_auth.hidden_ini_auth recomputes this value
        // to validate the file.
        auth_date = Convert.ToInt64(ini_readText.Substring(0,4));
        auth_date *= Convert.ToInt64(ini_readText.Substring(4,2));
        auth_date *= Convert.ToInt64(ini_readText.Substring(6,2));
        auth_date += Convert.ToInt64(ini_readText.Substring(8,6));
        auth_date *= Convert.ToInt64(hidden_pass.Substring(0,4));
        auth_date *= Convert.ToInt64(hidden_pass.Substring(4,2));
        auth_date *= Convert.ToInt64(hidden_pass.Substring(6,2));
        auth_date += Convert.ToInt64(hidden_pass.Substring(8,6));
        // The result is kept as lowercase hex text, which becomes the payload of the d section.
        ini_readText = Convert.ToString(auth_date,16);

        serial_hidden = ini_readText.Length;//date code length
        len=0;
        serial_len = 1;
        while(serial_hidden>0)
        {
          serial_hidden -= serial_len*16;
          len++;
          serial_len = serial_len * 16;
        }
        // Tag d carries the date code; etoc_auth.get_initime returns this section's payload.
        hidden_code = hidden_code + "d" +  Convert.ToString(len,16);
        serial_hidden = ini_readText.Length;//date code length
        while(serial_hidden>0)
        {
          hidden_code += Convert.ToString((Int64)(serial_hidden%16),16);//size add
          serial_hidden -= serial_hidden%16;
          if(serial_hidden>=16){serial_hidden/=16;}
        }
        hidden_code += ini_readText;//apand date code
      }//reent_ent==false






      // Each character of the c, e and d sections becomes three characters through fundation, for
      // character codes within 0 to 255.
      string buff = "";
      for(int i=0;i<hidden_code.Length;i++)
      {
       char[] ch = hidden_code.Substring(i,1).ToCharArray();
       buff += fundation((int)ch[0]);
      }
      //append encoded data to ini file

      hidden_code = "";
      // Only this branch stores data in the ini file: the encoded c, e and d sections, appended
      // after the empty write above. The r section and end marker built next are sent to the
      // server but not written to the file.
      if(reent_ent==false)
      {      
              try
              {
              using(sr = new System.IO.StreamWriter( ini , true, System.Text.Encoding.Default))
              {
                sr.Write(buff);
              }
              }
              catch(Exception ex)
              {
              System.Windows.Forms.MessageBox.Show(ex.GetType().FullName);
              }



        //pin code
        len=0;
        serial_len = 1;
        serial_hidden=textBox3.Text.Length;
        while(serial_hidden>=0)
        {
          serial_hidden -= serial_len*16;
          len++;
          serial_len = serial_len * 16;
        }
        // Tag r carries the re-registration code typed by the user, using the same length layout.
        hidden_code = hidden_code + "r" + Convert.ToString(len,16);
        serial_hidden = textBox3.Text.Length;
        while(serial_hidden>0)
        {
          hidden_code += Convert.ToString((Int64)(serial_hidden%16),16);//size add
          serial_hidden -= serial_hidden%16;
          if(serial_hidden>=16){serial_hidden/=16;}
        }
        hidden_code += textBox3.Text;//apand pin code
      }
      //end marker
      hidden_code = hidden_code + "ar";

      // Encodes the r section, when present, together with the end marker ar; on a code request
      // buff2 holds only the encoded ar.
      string buff2 = "";
      for(int i=0;i<hidden_code.Length;i++)
      {
       char[] ch = hidden_code.Substring(i,1).ToCharArray();
       buff2 += fundation((int)ch[0]);
      }

      buff += buff2;

      // Character count of the payload before scrambling, taking three encoded characters per
      // input character. It is written as a digit count followed by lowest-first hex digits, with
      // no tag letter.
      serial_hidden = buff.Length/3;//size
      len=0;
      serial_len = 1;
      while(serial_hidden>=0)
      {
        serial_hidden -= serial_len*16;
        len++;
        serial_len = serial_len * 16;
      }
      hidden_code = Convert.ToString(len,16);
      serial_hidden = buff.Length/3;//size

      while(serial_hidden>0)
      {
        hidden_code += Convert.ToString((Int64)(serial_hidden%16),16);//size add
        serial_hidden -= serial_hidden%16;
        if(serial_hidden>=16){serial_hidden/=16;}
      }
      //prepend data size
      string buff3 = "";
      for(int i=0;i<hidden_code.Length;i++)
      {	
        char[] ch = hidden_code.Substring(i,1).ToCharArray();
        buff3 += fundation((int)ch[0]);
      }

      // The encoded size header goes first, so the request data begins with it, followed by the
      // tagged sections.
      buff = buff3 + buff;
      //file sending code
      
      // Create the web request.
      System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://auth-service.example/cgi/php/ethauth_access/index.php?data=" + buff);

      // Add credentials to the web request.
      req.Credentials = new System.Net.NetworkCredential("<USER_NAME>", "<PASSWORD>");

      // Get response.
      System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)req.GetResponse();

      // Get the response FromUrl 	
      System.IO.Stream receiveStream = res.GetResponseStream();

      //system.io.stream to string 
      System.IO.StreamReader sr2 = new System.IO.StreamReader(receiveStream);
      // Reads the whole reply as text, then closes the reader and the stream before the reply is
      // checked.
      string retVal = sr2.ReadToEnd();
      sr2.Close();
      receiveStream.Close();

      //success
      if(retVal.Substring(0,4) == "true")
      {
        // A reply beginning with true means success. On a code request the form stays open so the
        // user can type the mailed code and click OK again; otherwise the form closes.
        if(reent_ent==true)
        {
          System.Windows.Forms.MessageBox.Show("登録されたEmailアドレスへご利用者再登録用コードを送付しました。\nご利用者再登録用コードを入力し、再度[ご登録]をクリックして下さい。","Information");
        }
        else
        {
          System.Windows.Forms.MessageBox.Show("ご利用者再登録が完了しました。\nシリアルコードは、ＰＣやＯＳの変更などによる\nご利用者再登録の際に必要となりますので、大切に保管して下さい。","Congratulations!");
          this.Close();
        }
        return;
      }
      // The reentry error reply gets its own message; both it and any other reply not starting
      // with true end by deleting the ini file.
      if(retVal.StartsWith("false:reentry error!"))
      {
        System.Windows.Forms.MessageBox.Show("シリアルコードまたはご利用者再登録用コードに誤りがあります。\nご利用者再登録用コードの取得は、\nシリアルコードと登録時のEmailアドレスのみ入力して下さい。\nご不明なことがありましたら、下記よりご連絡ください。\n[Excel_to_HTML]→[ヘルプ]→[Excel_と_HTMLホームページ]","caution");
        del_etc_data();
        return;
      }
      System.Windows.Forms.MessageBox.Show("ご利用者登録に失敗しました。\nシリアルコード、登録時のEmailアドレス、\nご利用者再登録用コードをご確認の上、再度登録して下さい。\n[Excel_to_HTML]→[ヘルプ]→[ご利用者登録]\nご不明な点がありましたら、下記よりご連絡ください。\n[Excel_to_HTML]→[ヘルプ]→[Excel_と_HTMLホームページ]","caution");
      del_etc_data();
    }

    /// <summary>
    /// 失敗したファイルを削除する。
    /// </summary>
    public void del_etc_data()
    {
      //file del
      System.IO.FileInfo fi=new System.IO.FileInfo(ini);

      // Any exception raised by the deletion is swallowed, so the caller continues either way.
      try{fi.Delete();}
      catch(Exception){;}
    }


    /// <summary>
    /// Scrambles one character code into three hex characters: a random selector digit, then the
    /// code shifted by an offset tied to that selector, wrapped into 0 to 255 and written as two
    /// lowercase hex digits. etoc_auth.decode reverses this by reading the selector first. For c
    /// (99) with selector 0: 99 + 155 = 254, which gives 0fe.
    /// </summary>
    private string fundation(long i)
    {
      // The selector comes from one hex digit of a new GUID, so the same text encodes differently
      // on each call; num ranges from 0 to 15, and 15 falls to the default branch.
      string	s = System.Guid.NewGuid().ToString();
      int		num = Convert.ToInt32(s.Substring(3,1),16);
      string decStr = "";

      switch(num)
      {
        //0
        case 0:
          // Each case adds or subtracts 256 once to wrap the shifted value, which keeps the result
          // within 0 to 255 for inputs in that range.
          i += 155;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          // Pads to two digits so each encoded character has a fixed width of three.
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //1
        case 1:
          i *= 2;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //2
        case 2:
          i += 202;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //3
        case 3:
          i -= 187;
          if(i<0)
          {
            i+=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //4
        case 4:
          i -= 54;
          if(i<0)
          {
            i+=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //5
        case 5:
          i = (i*2)+1;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //6
        case 6:
          i -= 221;
          if(i<0)
          {
            i+=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //7
        case 7:
          i -= 192;
          if(i<0)
          {
            i+=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //8
        case 8:
          i += 97;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //9
        case 9:
          i += 243;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //10
        case 10:
          i += 145;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //11
        case 11:
          i -= 123;
          if(i<0)
          {
            i+=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //12
        case 12:
          i += 172;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //13
        case 13:
          i -= 231;
          if(i<0)
          {
            i+=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //14
        case 14:
          i -= 183;
          if(i<0)
          {
            i+=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
        //normal values
        default:
          i += 208;
          if(i>255)
          {
            i-=256;
          }
          decStr = Convert.ToString(i,16);
          if(decStr.Length==1)
          {
            decStr = "0" + decStr;
          }
          break;
      }

      // The selector digit goes first, followed by the two shifted digits.
      return Convert.ToString(num,16) + decStr;
    }

  }//public class auth_reentry : System.Windows.Forms.Form
}//namespace Excel_to_HTML
