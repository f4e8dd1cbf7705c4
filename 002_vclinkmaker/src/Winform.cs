/*
 * Main window: three text boxes supply the snippet, the target URL and the link text or image
 * address, and a radio group picks what the browser status bar shows. Both create buttons check
 * that every box is filled, pass the values to LinkBuilder.make, show the result in answer and
 * copy it to the clipboard. Two further buttons open an about dialog or a help page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace vc_link_maker
{	
	public class Winform : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox ftl;
		private System.Windows.Forms.TextBox url;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtimg;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdo_ftl;
		private System.Windows.Forms.RadioButton rdo_url;
		private System.Windows.Forms.RadioButton rdo_cmt;
		/// <summary>
		/// Custom status text; editable only while rdo_cmt is checked.
		/// </summary>
		private System.Windows.Forms.TextBox sts_cmt;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button txtlink_btn;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox answer;
		private System.Windows.Forms.Button imglink_btn;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Winform()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

		}

		/// <summary>
		/// 使用しているリソースを全てクリーンアップします。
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Winform));
			this.label1 = new System.Windows.Forms.Label();
			this.ftl = new System.Windows.Forms.TextBox();
			this.url = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtimg = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.sts_cmt = new System.Windows.Forms.TextBox();
			this.rdo_cmt = new System.Windows.Forms.RadioButton();
			this.rdo_url = new System.Windows.Forms.RadioButton();
			this.rdo_ftl = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.txtlink_btn = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.answer = new System.Windows.Forms.TextBox();
			this.imglink_btn = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "自由テキストリンク：";
			// 
			// ftl
			// 
			this.ftl.Location = new System.Drawing.Point(112, 8);
			this.ftl.Name = "ftl";
			this.ftl.Size = new System.Drawing.Size(184, 19);
			this.ftl.TabIndex = 1;
			this.ftl.Text = "";
			// 
			// url
			// 
			this.url.Location = new System.Drawing.Point(112, 32);
			this.url.Name = "url";
			this.url.Size = new System.Drawing.Size(184, 19);
			this.url.TabIndex = 3;
			this.url.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "商  品  U   R   L：";
			// 
			// txtimg
			// 
			this.txtimg.Location = new System.Drawing.Point(112, 56);
			this.txtimg.Name = "txtimg";
			this.txtimg.Size = new System.Drawing.Size(184, 19);
			this.txtimg.TabIndex = 5;
			this.txtimg.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "文字or画像URL ：";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.sts_cmt);
			this.groupBox1.Controls.Add(this.rdo_cmt);
			this.groupBox1.Controls.Add(this.rdo_url);
			this.groupBox1.Controls.Add(this.rdo_ftl);
			this.groupBox1.Location = new System.Drawing.Point(8, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 80);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ウェブブラウザのステータスバー表示設定";
			// 
			// sts_cmt
			// 
			this.sts_cmt.Enabled = false;
			this.sts_cmt.Location = new System.Drawing.Point(104, 48);
			this.sts_cmt.Name = "sts_cmt";
			this.sts_cmt.Size = new System.Drawing.Size(176, 19);
			this.sts_cmt.TabIndex = 3;
			this.sts_cmt.Text = "";
			// 
			// rdo_cmt
			// 
			this.rdo_cmt.Location = new System.Drawing.Point(8, 48);
			this.rdo_cmt.Name = "rdo_cmt";
			this.rdo_cmt.Size = new System.Drawing.Size(96, 24);
			this.rdo_cmt.TabIndex = 2;
			this.rdo_cmt.Text = "コメントを表示";
			this.rdo_cmt.CheckedChanged += new System.EventHandler(this.rdo_cmt_CheckedChanged);
			// 
			// rdo_url
			// 
			this.rdo_url.Location = new System.Drawing.Point(160, 24);
			this.rdo_url.Name = "rdo_url";
			this.rdo_url.Size = new System.Drawing.Size(104, 16);
			this.rdo_url.TabIndex = 1;
			this.rdo_url.Text = "商品URLを表示";
			// 
			// rdo_ftl
			// 
			this.rdo_ftl.Checked = true;
			this.rdo_ftl.Location = new System.Drawing.Point(8, 24);
			this.rdo_ftl.Name = "rdo_ftl";
			this.rdo_ftl.Size = new System.Drawing.Size(144, 16);
			this.rdo_ftl.TabIndex = 0;
			this.rdo_ftl.TabStop = true;
			this.rdo_ftl.Text = "自由テキストリンクを表示";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 176);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(160, 64);
			this.label4.TabIndex = 7;
			this.label4.Text = "※このツールはバリューコマース(valuecommerce.ne.jp)の承認を受けた者ではありません。必ず、作成されたMyLinkが利用できるか確認して下さい。";
			// 
			// txtlink_btn
			// 
			this.txtlink_btn.Location = new System.Drawing.Point(176, 176);
			this.txtlink_btn.Name = "txtlink_btn";
			this.txtlink_btn.Size = new System.Drawing.Size(120, 32);
			this.txtlink_btn.TabIndex = 8;
			this.txtlink_btn.Text = "文字リンク作成";
			this.txtlink_btn.Click += new System.EventHandler(this.txtlink_btn_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 248);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(208, 11);
			this.label5.TabIndex = 9;
			this.label5.Text = "作成されたMyLinkはここに表示されます↓";
			// 
			// answer
			// 
			this.answer.Location = new System.Drawing.Point(8, 264);
			this.answer.Name = "answer";
			this.answer.Size = new System.Drawing.Size(288, 19);
			this.answer.TabIndex = 10;
			this.answer.Text = "";
			// 
			// imglink_btn
			// 
			this.imglink_btn.Location = new System.Drawing.Point(176, 208);
			this.imglink_btn.Name = "imglink_btn";
			this.imglink_btn.Size = new System.Drawing.Size(120, 32);
			this.imglink_btn.TabIndex = 11;
			this.imglink_btn.Text = "画像リンク作成";
			this.imglink_btn.Click += new System.EventHandler(this.imglink_btn_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 288);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(288, 23);
			this.label6.TabIndex = 12;
			this.label6.Text = "エクセルで編集した表をPC/携帯で表示設定しウェブにアップするツール「Excel_to_HTML｣もよろしくお願いします。";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(8, 320);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 23);
			this.button1.TabIndex = 13;
			this.button1.Text = "バージョン情報";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(104, 320);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(88, 23);
			this.button2.TabIndex = 14;
			this.button2.Text = "機能説明";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// Winform
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(304, 349);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.imglink_btn);
			this.Controls.Add(this.answer);
			this.Controls.Add(this.txtimg);
			this.Controls.Add(this.url);
			this.Controls.Add(this.ftl);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txtlink_btn);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Winform";
			this.Text = "バリューコマースMyLink作成フォーム";
			this.Load += new System.EventHandler(this.WinForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Main is marked STAThread, which the clipboard calls in the click handlers require.
			Application.Run(new Winform());
		}

		private void WinForm_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Keeps sts_cmt editable only for the custom-comment option; it starts disabled because
		/// rdo_ftl is checked at design time.
		/// </summary>
		private void rdo_cmt_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdo_cmt.Checked == true) sts_cmt.Enabled = true;
			else sts_cmt.Enabled = false;
		}

		private void txtlink_btn_Click(object sender, System.EventArgs e)
		{
			string s_cmt = "";
			LinkBuilder link_builder = new LinkBuilder();
			// With rdo_ftl checked, s_cmt stays empty, so make inserts no mouse handlers.
			if(rdo_ftl.Checked == true){

			}else if(rdo_url.Checked == true){
				s_cmt = url.Text;
			}else if(rdo_cmt.Checked == true){
				s_cmt = sts_cmt.Text;
			}

			// On failure make returns its error text, which is then shown and copied just like a
			// link.
			if(chk_txtbox() == true){
				answer.Text = link_builder.make(LinkBuilder.txtlink,ftl.Text,url.Text,txtimg.Text,s_cmt);
				Clipboard.SetDataObject(answer.Text);
				MessageBox.Show("クリップボードにコピーしました。");
			}
		}

		/// <summary>
		/// Same flow as txtlink_btn_Click, but passes LinkBuilder.imglink so txtimg is wrapped in
		/// an img tag.
		/// </summary>
		private void imglink_btn_Click(object sender, System.EventArgs e)
		{
			string s_cmt = "";
			LinkBuilder link_builder = new LinkBuilder();
			if(rdo_ftl.Checked == true){

			}else if(rdo_url.Checked == true){
				s_cmt = url.Text;
			}else if(rdo_cmt.Checked == true){
				s_cmt = sts_cmt.Text;
			}

			if(chk_txtbox() == true){
				answer.Text = link_builder.make(LinkBuilder.imglink,ftl.Text,url.Text,txtimg.Text,s_cmt);
				Clipboard.SetDataObject(answer.Text);
				MessageBox.Show("クリップボードにコピーしました。");
			}
		}

		/// <summary>
		/// Collects the name of every empty box so a single message lists them all, e.g. two
		/// bracketed names when both snippet and URL are empty; returning false stops link
		/// creation.
		/// </summary>
		bool chk_txtbox()
		{
			bool bret =true;
			string caution = "";
			if(ftl.Text == "") caution = "[自由テキストリンク]";
			if(url.Text == "") caution = caution + "[商品URL]";
			if(txtimg.Text == "") caution = caution + "[文字or画像URL]";
			if(caution != ""){
				MessageBox.Show("※" + caution + "が入力されていません。","caution!" );
				bret = false;
			}
			return bret;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Fills the dialog's public labels before showing it non-modally, so repeated clicks
			// can open several dialogs.
			vc_link_maker.version doframe;
			doframe = new vc_link_maker.version();
			doframe.app_name.Text = "アフィリエイトMyLinkメーカー";
			doframe.app_version.Text = "Version 01.00.00";
			doframe.app_other.Text = "タロウ<tools.example>";
			doframe.app_date.Text = "2007/03/19";
			doframe.app_hp.Text = "http://tools.example/Excel_to_HTML/";
			doframe.app_cr.Text = "Copyright (C) 2007";

			//クラスに記載されているフォームを表示させる。
			doframe.Show();

		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Opens the help page with the shell's default handler.
			System.Diagnostics.Process.Start("http://blog.example/article/35955941.html");		
		}

	}
}
