/*
 * About dialog whose text labels are public so the opening form sets them before Show. The OK
 * button closes it, and clicking the link label starts whatever its own text names.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace vc_link_maker
{
	public class version : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Public so Winform can overwrite the designer text before the dialog is shown.
		/// </summary>
		public System.Windows.Forms.Label app_name;
		public System.Windows.Forms.Label app_version;
		public System.Windows.Forms.Label app_other;
		public System.Windows.Forms.Label app_date;
		public System.Windows.Forms.Label app_cr;
		public System.Windows.Forms.LinkLabel app_hp;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public version()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(version));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.app_name = new System.Windows.Forms.Label();
			this.app_version = new System.Windows.Forms.Label();
			this.app_other = new System.Windows.Forms.Label();
			this.app_date = new System.Windows.Forms.Label();
			this.app_cr = new System.Windows.Forms.Label();
			this.app_hp = new System.Windows.Forms.LinkLabel();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(120, 120);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// app_name
			// 
			this.app_name.Location = new System.Drawing.Point(128, 8);
			this.app_name.Name = "app_name";
			this.app_name.Size = new System.Drawing.Size(144, 16);
			this.app_name.TabIndex = 1;
			this.app_name.Text = "アフィリエイトMyLinkメーカー";
			// 
			// app_version
			// 
			this.app_version.Location = new System.Drawing.Point(128, 24);
			this.app_version.Name = "app_version";
			this.app_version.Size = new System.Drawing.Size(144, 16);
			this.app_version.TabIndex = 2;
			this.app_version.Text = "label1";
			// 
			// app_other
			// 
			this.app_other.Location = new System.Drawing.Point(128, 40);
			this.app_other.Name = "app_other";
			this.app_other.Size = new System.Drawing.Size(80, 16);
			this.app_other.TabIndex = 3;
			this.app_other.Text = "タロウ<tools.example>";
			// 
			// app_date
			// 
			this.app_date.Location = new System.Drawing.Point(202, 40);
			this.app_date.Name = "app_date";
			this.app_date.Size = new System.Drawing.Size(70, 16);
			this.app_date.TabIndex = 4;
			this.app_date.Text = "2007/03/19";
			// 
			// app_cr
			// 
			this.app_cr.Location = new System.Drawing.Point(128, 80);
			this.app_cr.Name = "app_cr";
			this.app_cr.Size = new System.Drawing.Size(144, 16);
			this.app_cr.TabIndex = 6;
			this.app_cr.Text = "label1";
			// 
			// app_hp
			// 
			this.app_hp.Location = new System.Drawing.Point(128, 56);
			this.app_hp.Name = "app_hp";
			this.app_hp.Size = new System.Drawing.Size(144, 24);
			this.app_hp.TabIndex = 7;
			this.app_hp.TabStop = true;
			this.app_hp.Text = "linkLabel1";
			this.app_hp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.app_hp_LinkClicked);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(192, 96);
			this.button1.Name = "button1";
			this.button1.TabIndex = 8;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(272, 96);
			this.label1.TabIndex = 9;
			this.label1.Text = "このツールの著作権は著作者本人に帰属します。\nこのツールの全部または一部を無断で複製したり、無断で副生物を領布すると、著作権の" +
				"侵害になりますのでご注意ください。\n\nまた、このツールによるいかなる損害につきましても、その責を負いかね" +
				"ます。データは必ずバックアップを取ってからご利用ください。";
			// 
			// version
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(272, 229);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.app_hp);
			this.Controls.Add(this.app_cr);
			this.Controls.Add(this.app_date);
			this.Controls.Add(this.app_other);
			this.Controls.Add(this.app_version);
			this.Controls.Add(this.app_name);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "version";
			this.Text = "バージョン情報";
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void app_hp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The label's Text is the target, so it must hold something Process.Start can open,
			// such as a web address.
			System.Diagnostics.Process.Start(app_hp.Text);		
		}
	}
}
