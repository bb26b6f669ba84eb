using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarneFen
{
    partial class FormMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.label_p1pwd = new System.Windows.Forms.Label();
            this.textBox_p1pwd = new System.Windows.Forms.TextBox();
            this.label_p1un = new System.Windows.Forms.Label();
            this.textBox_p1un = new System.Windows.Forms.TextBox();
            this.groupBox_Player1 = new System.Windows.Forms.GroupBox();
            this.groupBox_Player2 = new System.Windows.Forms.GroupBox();
            this.label_p2un = new System.Windows.Forms.Label();
            this.label_p2pwd = new System.Windows.Forms.Label();
            this.textBox_p2un = new System.Windows.Forms.TextBox();
            this.textBox_p2pwd = new System.Windows.Forms.TextBox();
            this.label_tablea = new System.Windows.Forms.Label();
            this.progressBar_tablea = new System.Windows.Forms.ProgressBar();
            this.progressBar_tableb = new System.Windows.Forms.ProgressBar();
            this.label_tableb = new System.Windows.Forms.Label();
            this.button_Pending = new System.Windows.Forms.Button();
            this.panel_A2 = new System.Windows.Forms.Panel();
            this.panel_A1 = new System.Windows.Forms.Panel();
            this.panel_A3 = new System.Windows.Forms.Panel();
            this.panel_A4 = new System.Windows.Forms.Panel();
            this.panel_B4 = new System.Windows.Forms.Panel();
            this.panel_B3 = new System.Windows.Forms.Panel();
            this.panel_B1 = new System.Windows.Forms.Panel();
            this.panel_B2 = new System.Windows.Forms.Panel();
            this.button_Start = new System.Windows.Forms.Button();
            this.comboBox_roundcount = new System.Windows.Forms.ComboBox();
            this.label_RoundCount = new System.Windows.Forms.Label();
            this.listBox_TableAScore = new System.Windows.Forms.ListBox();
            this.listBox_TableBScore = new System.Windows.Forms.ListBox();
            this.label_turnscore = new System.Windows.Forms.Label();
            this.label_turncount = new System.Windows.Forms.Label();
            this.comboBox_turncount = new System.Windows.Forms.ComboBox();
            this.label_finalscore = new System.Windows.Forms.Label();
            this.checkBox_ccaat = new System.Windows.Forms.CheckBox();
            this.groupBox_Player1.SuspendLayout();
            this.groupBox_Player2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_p1pwd
            // 
            this.label_p1pwd.AutoSize = true;
            this.label_p1pwd.Location = new System.Drawing.Point(20, 55);
            this.label_p1pwd.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_p1pwd.Name = "label_p1pwd";
            this.label_p1pwd.Size = new System.Drawing.Size(72, 16);
            this.label_p1pwd.TabIndex = 2;
            this.label_p1pwd.Text = "Password";
            // 
            // textBox_p1pwd
            // 
            this.textBox_p1pwd.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.textBox_p1pwd.Location = new System.Drawing.Point(121, 52);
            this.textBox_p1pwd.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_p1pwd.Name = "textBox_p1pwd";
            this.textBox_p1pwd.PasswordChar = '*';
            this.textBox_p1pwd.Size = new System.Drawing.Size(183, 26);
            this.textBox_p1pwd.TabIndex = 3;
            this.textBox_p1pwd.Text = "123";
            // 
            // label_p1un
            // 
            this.label_p1un.AutoSize = true;
            this.label_p1un.Location = new System.Drawing.Point(20, 22);
            this.label_p1un.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_p1un.Name = "label_p1un";
            this.label_p1un.Size = new System.Drawing.Size(72, 16);
            this.label_p1un.TabIndex = 0;
            this.label_p1un.Text = "Username";
            // 
            // textBox_p1un
            // 
            this.textBox_p1un.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.textBox_p1un.Location = new System.Drawing.Point(121, 19);
            this.textBox_p1un.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_p1un.Name = "textBox_p1un";
            this.textBox_p1un.Size = new System.Drawing.Size(183, 26);
            this.textBox_p1un.TabIndex = 1;
            this.textBox_p1un.Text = "team1";
            // 
            // groupBox_Player1
            // 
            this.groupBox_Player1.Controls.Add(this.label_p1un);
            this.groupBox_Player1.Controls.Add(this.label_p1pwd);
            this.groupBox_Player1.Controls.Add(this.textBox_p1un);
            this.groupBox_Player1.Controls.Add(this.textBox_p1pwd);
            this.groupBox_Player1.Location = new System.Drawing.Point(12, 12);
            this.groupBox_Player1.Name = "groupBox_Player1";
            this.groupBox_Player1.Size = new System.Drawing.Size(347, 83);
            this.groupBox_Player1.TabIndex = 0;
            this.groupBox_Player1.TabStop = false;
            this.groupBox_Player1.Text = "Player1";
            // 
            // groupBox_Player2
            // 
            this.groupBox_Player2.Controls.Add(this.label_p2un);
            this.groupBox_Player2.Controls.Add(this.label_p2pwd);
            this.groupBox_Player2.Controls.Add(this.textBox_p2un);
            this.groupBox_Player2.Controls.Add(this.textBox_p2pwd);
            this.groupBox_Player2.Location = new System.Drawing.Point(400, 12);
            this.groupBox_Player2.Name = "groupBox_Player2";
            this.groupBox_Player2.Size = new System.Drawing.Size(347, 83);
            this.groupBox_Player2.TabIndex = 1;
            this.groupBox_Player2.TabStop = false;
            this.groupBox_Player2.Text = "Player2";
            // 
            // label_p2un
            // 
            this.label_p2un.AutoSize = true;
            this.label_p2un.Location = new System.Drawing.Point(20, 22);
            this.label_p2un.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_p2un.Name = "label_p2un";
            this.label_p2un.Size = new System.Drawing.Size(72, 16);
            this.label_p2un.TabIndex = 0;
            this.label_p2un.Text = "Username";
            // 
            // label_p2pwd
            // 
            this.label_p2pwd.AutoSize = true;
            this.label_p2pwd.Location = new System.Drawing.Point(20, 55);
            this.label_p2pwd.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_p2pwd.Name = "label_p2pwd";
            this.label_p2pwd.Size = new System.Drawing.Size(72, 16);
            this.label_p2pwd.TabIndex = 2;
            this.label_p2pwd.Text = "Password";
            // 
            // textBox_p2un
            // 
            this.textBox_p2un.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.textBox_p2un.Location = new System.Drawing.Point(121, 19);
            this.textBox_p2un.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_p2un.Name = "textBox_p2un";
            this.textBox_p2un.Size = new System.Drawing.Size(183, 26);
            this.textBox_p2un.TabIndex = 1;
            this.textBox_p2un.Text = "team2";
            // 
            // textBox_p2pwd
            // 
            this.textBox_p2pwd.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.textBox_p2pwd.Location = new System.Drawing.Point(121, 52);
            this.textBox_p2pwd.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_p2pwd.Name = "textBox_p2pwd";
            this.textBox_p2pwd.PasswordChar = '*';
            this.textBox_p2pwd.Size = new System.Drawing.Size(183, 26);
            this.textBox_p2pwd.TabIndex = 3;
            this.textBox_p2pwd.Text = "123";
            // 
            // label_tablea
            // 
            this.label_tablea.AutoSize = true;
            this.label_tablea.Location = new System.Drawing.Point(12, 443);
            this.label_tablea.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_tablea.Name = "label_tablea";
            this.label_tablea.Size = new System.Drawing.Size(64, 16);
            this.label_tablea.TabIndex = 18;
            this.label_tablea.Text = "Table A";
            // 
            // progressBar_tablea
            // 
            this.progressBar_tablea.Location = new System.Drawing.Point(83, 443);
            this.progressBar_tablea.Name = "progressBar_tablea";
            this.progressBar_tablea.Size = new System.Drawing.Size(280, 19);
            this.progressBar_tablea.TabIndex = 19;
            // 
            // progressBar_tableb
            // 
            this.progressBar_tableb.Location = new System.Drawing.Point(472, 440);
            this.progressBar_tableb.Name = "progressBar_tableb";
            this.progressBar_tableb.Size = new System.Drawing.Size(279, 19);
            this.progressBar_tableb.TabIndex = 21;
            // 
            // label_tableb
            // 
            this.label_tableb.AutoSize = true;
            this.label_tableb.Location = new System.Drawing.Point(401, 443);
            this.label_tableb.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_tableb.Name = "label_tableb";
            this.label_tableb.Size = new System.Drawing.Size(64, 16);
            this.label_tableb.TabIndex = 20;
            this.label_tableb.Text = "Table B";
            // 
            // button_Pending
            // 
            this.button_Pending.Location = new System.Drawing.Point(259, 519);
            this.button_Pending.Name = "button_Pending";
            this.button_Pending.Size = new System.Drawing.Size(100, 31);
            this.button_Pending.TabIndex = 23;
            this.button_Pending.Text = "Pending";
            this.button_Pending.UseVisualStyleBackColor = true;
            this.button_Pending.Click += new System.EventHandler(this.button_Pending_Click);
            // 
            // panel_A2
            // 
            this.panel_A2.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_A2.Location = new System.Drawing.Point(20, 204);
            this.panel_A2.Name = "panel_A2";
            this.panel_A2.Size = new System.Drawing.Size(100, 100);
            this.panel_A2.TabIndex = 9;
            // 
            // panel_A1
            // 
            this.panel_A1.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_A1.Location = new System.Drawing.Point(121, 204);
            this.panel_A1.Name = "panel_A1";
            this.panel_A1.Size = new System.Drawing.Size(100, 100);
            this.panel_A1.TabIndex = 8;
            // 
            // panel_A3
            // 
            this.panel_A3.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_A3.Location = new System.Drawing.Point(20, 305);
            this.panel_A3.Name = "panel_A3";
            this.panel_A3.Size = new System.Drawing.Size(100, 100);
            this.panel_A3.TabIndex = 10;
            // 
            // panel_A4
            // 
            this.panel_A4.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_A4.Location = new System.Drawing.Point(121, 305);
            this.panel_A4.Name = "panel_A4";
            this.panel_A4.Size = new System.Drawing.Size(100, 100);
            this.panel_A4.TabIndex = 11;
            // 
            // panel_B4
            // 
            this.panel_B4.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_B4.Location = new System.Drawing.Point(505, 305);
            this.panel_B4.Name = "panel_B4";
            this.panel_B4.Size = new System.Drawing.Size(100, 100);
            this.panel_B4.TabIndex = 16;
            // 
            // panel_B3
            // 
            this.panel_B3.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_B3.Location = new System.Drawing.Point(404, 305);
            this.panel_B3.Name = "panel_B3";
            this.panel_B3.Size = new System.Drawing.Size(100, 100);
            this.panel_B3.TabIndex = 15;
            // 
            // panel_B1
            // 
            this.panel_B1.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_B1.Location = new System.Drawing.Point(505, 204);
            this.panel_B1.Name = "panel_B1";
            this.panel_B1.Size = new System.Drawing.Size(100, 100);
            this.panel_B1.TabIndex = 13;
            // 
            // panel_B2
            // 
            this.panel_B2.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_B2.Location = new System.Drawing.Point(404, 204);
            this.panel_B2.Name = "panel_B2";
            this.panel_B2.Size = new System.Drawing.Size(100, 100);
            this.panel_B2.TabIndex = 14;
            // 
            // button_Start
            // 
            this.button_Start.Enabled = false;
            this.button_Start.Location = new System.Drawing.Point(412, 519);
            this.button_Start.Name = "button_Start";
            this.button_Start.Size = new System.Drawing.Size(100, 31);
            this.button_Start.TabIndex = 24;
            this.button_Start.Text = "Start";
            this.button_Start.UseVisualStyleBackColor = true;
            this.button_Start.Click += new System.EventHandler(this.button_Start_Click);
            // 
            // comboBox_roundcount
            // 
            this.comboBox_roundcount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_roundcount.FormattingEnabled = true;
            this.comboBox_roundcount.Location = new System.Drawing.Point(133, 156);
            this.comboBox_roundcount.Name = "comboBox_roundcount";
            this.comboBox_roundcount.Size = new System.Drawing.Size(56, 24);
            this.comboBox_roundcount.TabIndex = 6;
            // 
            // label_RoundCount
            // 
            this.label_RoundCount.AutoSize = true;
            this.label_RoundCount.Location = new System.Drawing.Point(10, 159);
            this.label_RoundCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_RoundCount.Name = "label_RoundCount";
            this.label_RoundCount.Size = new System.Drawing.Size(96, 16);
            this.label_RoundCount.TabIndex = 5;
            this.label_RoundCount.Text = "Round Count";
            // 
            // listBox_TableAScore
            // 
            this.listBox_TableAScore.FormattingEnabled = true;
            this.listBox_TableAScore.ItemHeight = 16;
            this.listBox_TableAScore.Location = new System.Drawing.Point(243, 204);
            this.listBox_TableAScore.Name = "listBox_TableAScore";
            this.listBox_TableAScore.Size = new System.Drawing.Size(120, 196);
            this.listBox_TableAScore.TabIndex = 12;
            // 
            // listBox_TableBScore
            // 
            this.listBox_TableBScore.FormattingEnabled = true;
            this.listBox_TableBScore.ItemHeight = 16;
            this.listBox_TableBScore.Location = new System.Drawing.Point(631, 204);
            this.listBox_TableBScore.Name = "listBox_TableBScore";
            this.listBox_TableBScore.Size = new System.Drawing.Size(120, 196);
            this.listBox_TableBScore.TabIndex = 17;
            // 
            // label_turnscore
            // 
            this.label_turnscore.AutoSize = true;
            this.label_turnscore.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_turnscore.ForeColor = System.Drawing.Color.Red;
            this.label_turnscore.Location = new System.Drawing.Point(335, 160);
            this.label_turnscore.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_turnscore.Name = "label_turnscore";
            this.label_turnscore.Size = new System.Drawing.Size(0, 24);
            this.label_turnscore.TabIndex = 7;
            // 
            // label_turncount
            // 
            this.label_turncount.AutoSize = true;
            this.label_turncount.Location = new System.Drawing.Point(10, 122);
            this.label_turncount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_turncount.Name = "label_turncount";
            this.label_turncount.Size = new System.Drawing.Size(88, 16);
            this.label_turncount.TabIndex = 2;
            this.label_turncount.Text = "Turn Count";
            // 
            // comboBox_turncount
            // 
            this.comboBox_turncount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_turncount.FormattingEnabled = true;
            this.comboBox_turncount.Location = new System.Drawing.Point(133, 119);
            this.comboBox_turncount.Name = "comboBox_turncount";
            this.comboBox_turncount.Size = new System.Drawing.Size(56, 24);
            this.comboBox_turncount.TabIndex = 3;
            // 
            // label_finalscore
            // 
            this.label_finalscore.AutoSize = true;
            this.label_finalscore.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_finalscore.ForeColor = System.Drawing.Color.Blue;
            this.label_finalscore.Location = new System.Drawing.Point(335, 122);
            this.label_finalscore.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_finalscore.Name = "label_finalscore";
            this.label_finalscore.Size = new System.Drawing.Size(0, 24);
            this.label_finalscore.TabIndex = 4;
            // 
            // checkBox_ccaat
            // 
            this.checkBox_ccaat.AutoSize = true;
            this.checkBox_ccaat.Checked = true;
            this.checkBox_ccaat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ccaat.Location = new System.Drawing.Point(13, 481);
            this.checkBox_ccaat.Name = "checkBox_ccaat";
            this.checkBox_ccaat.Size = new System.Drawing.Size(259, 20);
            this.checkBox_ccaat.TabIndex = 22;
            this.checkBox_ccaat.Text = "Close connection after a turn";
            this.checkBox_ccaat.UseVisualStyleBackColor = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.checkBox_ccaat);
            this.Controls.Add(this.label_finalscore);
            this.Controls.Add(this.label_turncount);
            this.Controls.Add(this.comboBox_turncount);
            this.Controls.Add(this.label_turnscore);
            this.Controls.Add(this.listBox_TableBScore);
            this.Controls.Add(this.listBox_TableAScore);
            this.Controls.Add(this.label_RoundCount);
            this.Controls.Add(this.comboBox_roundcount);
            this.Controls.Add(this.button_Start);
            this.Controls.Add(this.panel_B4);
            this.Controls.Add(this.panel_A4);
            this.Controls.Add(this.panel_B3);
            this.Controls.Add(this.panel_A3);
            this.Controls.Add(this.panel_B1);
            this.Controls.Add(this.panel_A1);
            this.Controls.Add(this.panel_B2);
            this.Controls.Add(this.panel_A2);
            this.Controls.Add(this.button_Pending);
            this.Controls.Add(this.progressBar_tableb);
            this.Controls.Add(this.label_tableb);
            this.Controls.Add(this.progressBar_tablea);
            this.Controls.Add(this.label_tablea);
            this.Controls.Add(this.groupBox_Player2);
            this.Controls.Add(this.groupBox_Player1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GarneFen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.groupBox_Player1.ResumeLayout(false);
            this.groupBox_Player1.PerformLayout();
            this.groupBox_Player2.ResumeLayout(false);
            this.groupBox_Player2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_p1pwd;
        private System.Windows.Forms.TextBox textBox_p1pwd;
        private System.Windows.Forms.Label label_p1un;
        private System.Windows.Forms.TextBox textBox_p1un;
        private System.Windows.Forms.GroupBox groupBox_Player1;
        private System.Windows.Forms.GroupBox groupBox_Player2;
        private System.Windows.Forms.Label label_p2un;
        private System.Windows.Forms.Label label_p2pwd;
        private System.Windows.Forms.TextBox textBox_p2un;
        private System.Windows.Forms.TextBox textBox_p2pwd;
        private System.Windows.Forms.Label label_tablea;
        private System.Windows.Forms.ProgressBar progressBar_tablea;
        private System.Windows.Forms.ProgressBar progressBar_tableb;
        private System.Windows.Forms.Label label_tableb;
        private System.Windows.Forms.Button button_Pending;
        private System.Windows.Forms.Panel panel_A2;
        private System.Windows.Forms.Panel panel_A1;
        private System.Windows.Forms.Panel panel_A3;
        private System.Windows.Forms.Panel panel_A4;
        private System.Windows.Forms.Panel panel_B4;
        private System.Windows.Forms.Panel panel_B3;
        private System.Windows.Forms.Panel panel_B1;
        private System.Windows.Forms.Panel panel_B2;
        private System.Windows.Forms.Button button_Start;
        private System.Windows.Forms.ComboBox comboBox_roundcount;
        private System.Windows.Forms.Label label_RoundCount;
        private System.Windows.Forms.ListBox listBox_TableAScore;
        private System.Windows.Forms.ListBox listBox_TableBScore;
        private System.Windows.Forms.Label label_turnscore;
        private System.Windows.Forms.Label label_turncount;
        private System.Windows.Forms.ComboBox comboBox_turncount;
        private System.Windows.Forms.Label label_finalscore;
        private System.Windows.Forms.CheckBox checkBox_ccaat;
    }
}
