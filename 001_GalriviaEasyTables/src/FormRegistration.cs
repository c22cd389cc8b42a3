/*
 * Shows a modal registration dialog that collects a name and key and reports the current
 * registration status. The static show() builds and initializes the form, and the closing handler
 * checks the pair with RegistryTrialProtection before an OK close is allowed. An invalid pair
 * cancels the close, so the user can correct it. After a valid OK, show() stores the name through
 * FormAgent, passes name and key to FormAgent._Protection when one exists, and then disposes the
 * form.
 */
namespace Galrivia.EasyTables {
 using System;
 using System.ComponentModel;
 using System.Drawing;
 using System.Windows.Forms;

 using Galrivia.EasyTables.Template;
 using Galrivia.EasyTables.Util;

 public class FormRegistration : System.Windows.Forms.Form {
  public FormRegistration() {
   InitializeComponent();
  }

  /// <summary>
  /// Returns true only when the dialog closed with OK, which the closing handler allows only for a
  /// pair that passes the check.
  /// </summary>
  public static bool show() {
    FormRegistration oThis = new FormRegistration();
    try {
      oThis.init();
      if (oThis.ShowDialog() == DialogResult.OK) {
        FormAgent.setRegistrationName(oThis.getName());
        if (FormAgent._Protection != null) FormAgent._Protection.setRegistrationNameAndKey(oThis.getName(), oThis.getKey());
        return true;
      }
    } finally {
      if (oThis != null) oThis.Dispose();
    }
    return false;
  }

  private string getName() {
    return textBoxName.Text;
  }

  /// <summary>
  /// Registered means the stored name is non-empty. The text is then the localized prefix, a space
  /// and the name; otherwise it is the localized evaluation message.
  /// </summary>
  public static string getRegistrationInfo(ref bool theRegistred) {
    string name = FormAgent.getRegistrationName();
    theRegistred = !string.IsNullOrEmpty(name);
    if (theRegistred) {
      return Cv.lng(Cv.csMessageRegistredTo) + ' ' + name;
    } else {
      return Cv.lng(Cv.csMessageEvaluationVersion);
    }
  }

  /// <summary>
  /// The buy link is hidden once a registration name exists.
  /// </summary>
  private void init() {
    bool registred = false;
    labelInfo.Text = getRegistrationInfo(ref registred);
    linkLabelBuy.Visible = !registred;
  }

  private string getKey() {
    return textBoxKey.Text;
  }


  /// <summary>
  /// Runs on every close, but the check applies only when DialogResult is OK, which buttonOk sets.
  /// Both text boxes force upper case, so the pair is always checked in upper case. Cancelling the
  /// close keeps the typed values in place.
  /// </summary>
  private void FormRegistration_FormClosing(object sender, FormClosingEventArgs e) {
    if (DialogResult == DialogResult.OK) {
      e.Cancel = !RegistryTrialProtection.isDummyValidRegistrationNameAndKey(getName(), getKey());
      if (e.Cancel) {
       MessageBox.Show(Cv.lng(Cv.csMessageRegistrationInvalidNameOrKey));
      } else {
       MessageBox.Show(Cv.lng(Cv.csMessageRegistrationThanks));
      }
    }
  }

  /// <summary>
  /// Marks the link visited, decrypts FormAgent.csOrderPage with Encryptor and opens the result
  /// through Process.Start. Any failure shows a fixed message instead of being thrown.
  /// </summary>
  private void linkLabelBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
    try {
      string key = FormAgent.csOrderPage;
      linkLabelBuy.LinkVisited = true;
      System.Diagnostics.Process.Start(Galrivia.EasyTables.Util.Encryptor.DecryptStr(key, 17));
    } catch (System.Exception ) {
      System.Windows.Forms.MessageBox.Show("Unable to open link that was clicked.");
    }
  }

  private void buttonOk_Click(object sender, EventArgs e) {

  }



  #region Windows Form Designer generated code

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing) {
   if (disposing && (components != null)) {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  private void InitializeComponent() {
   this.buttonCancel = new System.Windows.Forms.Button();
   this.buttonOk = new System.Windows.Forms.Button();
   this.label1 = new System.Windows.Forms.Label();
   this.textBoxName = new System.Windows.Forms.TextBox();
   this.textBoxKey = new System.Windows.Forms.TextBox();
   this.label2 = new System.Windows.Forms.Label();
   this.labelInfo = new System.Windows.Forms.Label();
   this.linkLabelBuy = new System.Windows.Forms.LinkLabel();
   this.SuspendLayout();
   //
   // buttonCancel
   //
   this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
   this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.buttonCancel.Location = new System.Drawing.Point(237, 112);
   this.buttonCancel.Name = "buttonCancel";
   this.buttonCancel.Size = new System.Drawing.Size(75, 23);
   this.buttonCancel.TabIndex = 3;
   this.buttonCancel.Text = "Close";
   this.buttonCancel.UseVisualStyleBackColor = true;
   //
   // buttonOk
   //
   this.buttonOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
   this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
   this.buttonOk.Location = new System.Drawing.Point(81, 112);
   this.buttonOk.Name = "buttonOk";
   this.buttonOk.Size = new System.Drawing.Size(150, 23);
   this.buttonOk.TabIndex = 2;
   this.buttonOk.Text = "Register!";
   this.buttonOk.UseVisualStyleBackColor = true;
   this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
   //
   // label1
   //
   this.label1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
   this.label1.AutoSize = true;
   this.label1.Location = new System.Drawing.Point(2, 32);
   this.label1.Name = "label1";
   this.label1.Size = new System.Drawing.Size(38, 13);
   this.label1.TabIndex = 2;
   this.label1.Text = "Name:";
   //
   // textBoxName
   //
   this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
               | System.Windows.Forms.AnchorStyles.Right)));
   this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
   this.textBoxName.Location = new System.Drawing.Point(5, 48);
   this.textBoxName.Name = "textBoxName";
   this.textBoxName.Size = new System.Drawing.Size(307, 20);
   this.textBoxName.TabIndex = 0;
   //
   // textBoxKey
   //
   this.textBoxKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
               | System.Windows.Forms.AnchorStyles.Right)));
   this.textBoxKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
   this.textBoxKey.Location = new System.Drawing.Point(5, 87);
   this.textBoxKey.Name = "textBoxKey";
   this.textBoxKey.Size = new System.Drawing.Size(307, 20);
   this.textBoxKey.TabIndex = 1;
   //
   // label2
   //
   this.label2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
   this.label2.AutoSize = true;
   this.label2.Location = new System.Drawing.Point(2, 71);
   this.label2.Name = "label2";
   this.label2.Size = new System.Drawing.Size(28, 13);
   this.label2.TabIndex = 4;
   this.label2.Text = "Key:";
   //
   // labelInfo
   //
   this.labelInfo.AutoSize = true;
   this.labelInfo.Location = new System.Drawing.Point(3, 9);
   this.labelInfo.Name = "labelInfo";
   this.labelInfo.Size = new System.Drawing.Size(47, 13);
   this.labelInfo.TabIndex = 5;
   this.labelInfo.Text = "labelInfo";
   //
   // linkLabelBuy
   //
   this.linkLabelBuy.Location = new System.Drawing.Point(203, 9);
   this.linkLabelBuy.Name = "linkLabelBuy";
   this.linkLabelBuy.Size = new System.Drawing.Size(109, 13);
   this.linkLabelBuy.TabIndex = 11;
   this.linkLabelBuy.TabStop = true;
   this.linkLabelBuy.Text = "Buy Now!";
   this.linkLabelBuy.TextAlign = System.Drawing.ContentAlignment.TopRight;
   this.linkLabelBuy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBuy_LinkClicked);
   //
   // FormRegistration
   //
   this.AcceptButton = this.buttonOk;
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.CancelButton = this.buttonCancel;
   this.ClientSize = new System.Drawing.Size(317, 140);
   this.Controls.Add(this.labelInfo);
   this.Controls.Add(this.textBoxKey);
   this.Controls.Add(this.label2);
   this.Controls.Add(this.textBoxName);
   this.Controls.Add(this.label1);
   this.Controls.Add(this.buttonOk);
   this.Controls.Add(this.buttonCancel);
   this.Controls.Add(this.linkLabelBuy);
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
   this.MaximizeBox = false;
   this.MinimizeBox = false;
   this.Name = "FormRegistration";
   this.ShowInTaskbar = false;
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
   this.Text = "Registration";
   this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRegistration_FormClosing);
   this.ResumeLayout(false);
   this.PerformLayout();
  }
  #endregion

  #region Components
  /// <summary>
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.IContainer components = null;
  #endregion

  /// <summary>
  /// Cancel button
  /// </summary>
  private System.Windows.Forms.Button buttonCancel;
  /// <summary>
  /// OK button
  /// </summary>
  private System.Windows.Forms.Button buttonOk;
  private System.Windows.Forms.Label label1;
  private System.Windows.Forms.TextBox textBoxName;
  private System.Windows.Forms.TextBox textBoxKey;
  private System.Windows.Forms.Label label2;
  private System.Windows.Forms.Label labelInfo;
  /// <summary>
  /// Ссылка на заказ
  /// </summary>
  private System.Windows.Forms.LinkLabel linkLabelBuy;
 }
}
