/*
 * Shown when no registration information is found: it lets a returning user re-register or cancel
 * and go on with some functions limited. The reentry button opens auth_reentry as a modal dialog,
 * passes it this form's ini, hidden_pass and app unchanged, and then closes this form. Cancel only
 * closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Excel_to_HTML
{
	/// <summary>
	/// ご利用者登録情報が見つからない時のメニューです。
	/// </summary>
	public class etoc_entry_menu : System.Windows.Forms.Form
	{
    public etoc app;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button_reentry;
		private System.Windows.Forms.Button button_cancel;
		/// <summary>
		/// Both strings start empty and must be set by whoever opens this form before the reentry
		/// button is used, since they go straight into auth_reentry.
		/// </summary>
		public string ini = "";
		public string hidden_pass="";
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public etoc_entry_menu()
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
			this.label1 = new System.Windows.Forms.Label();
			this.button_reentry = new System.Windows.Forms.Button();
			this.button_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(336, 48);
			this.label1.TabIndex = 0;
			this.label1.Text = "ご利用者登録情報が見つかりませんでした。\n以前ご利用になっていた方は、[ご利用者再登録]をクリックして下さい。\n"+
				"登録されない場合は、一部機能を制限して処理を続けます。";
			// 
			// button_reentry
			// 
			this.button_reentry.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.button_reentry.Location = new System.Drawing.Point(152, 64);
			this.button_reentry.Name = "button_reentry";
			this.button_reentry.Size = new System.Drawing.Size(112, 23);
			this.button_reentry.TabIndex = 1;
			this.button_reentry.Text = "ご利用者再登録";
			this.button_reentry.Click += new System.EventHandler(this.button_reentry_Click);
			// 
			// button_cancel
			// 
			this.button_cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.button_cancel.Location = new System.Drawing.Point(272, 64);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.TabIndex = 2;
			this.button_cancel.Text = "キャンセル";
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// etoc_entry_menu
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(205)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ClientSize = new System.Drawing.Size(352, 93);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_reentry);
			this.Controls.Add(this.label1);
			this.Name = "etoc_entry_menu";
			this.Text = "Excel_to_HTML ご利用者登録";
			this.ResumeLayout(false);
		}
		#endregion

    /// <summary>
    /// re-registration: the only way to auth_reentry
    /// </summary>
    private void button_reentry_Click(object sender, System.EventArgs e)
    {
      auth_reentry ar = new auth_reentry();
      ar.ini = ini;
      ar.hidden_pass = hidden_pass;
      ar.app = app;
      // ShowDialog blocks until the registration window closes, so this menu closes afterwards
      // whether or not registration succeeded.
      ar.ShowDialog();
      this.Close();
    }

    /// <summary>
    /// cansel button
    /// </summary>
    private void button_cancel_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

  }//public class etoc_entry_menu : System.Windows.Forms.Form
}//namespace Excel_to_HTML
