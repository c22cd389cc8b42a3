/*
 * Extends the settings-saving base form with a status bar, a logo and a bottom panel holding a
 * Close button, plus a parameter dictionary that callers hand in before running the form.
 * Assigning InOutParam, as beforeRun does, replaces the dictionary and then reads the readOnly and
 * allowDrop flags from it. Setting ReadOnly and showing the form both call checkAccessToControls,
 * which subclasses override to enable or disable their controls.
 */
#region Using directives

using System;

using System.Windows.Forms;
using System.Drawing;
using System.Data.Common;
using System.Data.OleDb;
using System.ComponentModel;


using System.Collections.Generic;
using Galrivia.EasyTables.Util;

#endregion

namespace Galrivia.EasyTables.Template
{
	public class FormTemplate_0_1 : Galrivia.EasyTables.Template.FormTemplate_0_0
	{
		#region before Gui
	protected System.Windows.Forms.StatusBar statusBarMain;
		protected System.Windows.Forms.StatusBarPanel statusBarPanelMainLog;
		protected System.Windows.Forms.StatusBarPanel statusBarPanelMain2;
		protected System.Windows.Forms.PictureBox pictureBoxLogo;
		protected System.Windows.Forms.StatusBarPanel statusBarPanelMain3;
	public System.Windows.Forms.Panel panelBottom;
	public System.Windows.Forms.Button buttonClose;
		#endregion

		/// <summary>
		/// Keyed by InOutParams with untyped values, so readers cast them; prepareInOutParam
		/// expects bool for readOnly and allowDrop.
		/// </summary>
		protected Dictionary<InOutParams, object> inOutParam = new Dictionary<InOutParams, object>();
		private bool _ReadOnly = false;
		protected bool _allowDrop = false;

		#region before Gui
		// required designer variable
		private System.ComponentModel.IContainer components = null;

		public FormTemplate_0_1()
		{
			// The base constructor has already created imageListMain, which this
			// InitializeComponent reloads and extends with a seventh image key.
			InitializeComponent();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			
			Close();
		}

		protected virtual void setInOutParam(Dictionary<InOutParams, object> theInOutParam)
		{
			inOutParam = theInOutParam;
		}
		
		public Dictionary<InOutParams, object> InOutParam
		{
			get{return inOutParam;}
			set
			{
				setInOutParam(value);
				prepareInOutParam();
			}
		}

		protected void addInOutParam(InOutParams theParams, object theValue)
		{
			// Replaces the value for an existing key instead of calling Add, which would throw on
			// a duplicate key; does nothing while the dictionary is null.
			if (inOutParam != null)
			if (inOutParam.ContainsKey(theParams))
				inOutParam[theParams] = theValue;
			else
				inOutParam.Add(theParams, theValue);
		}

		protected virtual void prepareInOutParam()
		{
			if (InOutParam.ContainsKey(InOutParams.readOnly)) 
			{
				// A missing key leaves the current value unchanged; a value that is not a bool
				// makes the cast throw InvalidCastException.
				ReadOnly = (bool)InOutParam[InOutParams.readOnly];
			}
				
			if (InOutParam.ContainsKey(InOutParams.allowDrop)) 
			{
				_allowDrop = (bool)InOutParam[InOutParams.allowDrop];
			}
		}

		private void statusBarMain_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e)
		{
			
		}
		
		protected override void afterLoad()
		{
			base.afterLoad();
		}
		
		protected override void beforeVisible()
		{
			base.beforeVisible();
			checkAccessToControls();
		}

		public virtual bool beforeRun(Dictionary<InOutParams, object> theInOutParams)
		{
			InOutParam = theInOutParams;
			return true;
		}

		private void buttonClose_Click_1(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		#region after Gui
		protected virtual bool ReadOnly
		{
			get{return _ReadOnly;}
            set 
			{ 
				_ReadOnly = value;
				checkAccessToControls();
			}
		}

		protected virtual void checkAccessToControls()
		{
		}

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

		#endregion
		
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplate_0_1));
			this.statusBarMain = new System.Windows.Forms.StatusBar();
			this.statusBarPanelMainLog = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelMain2 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelMain3 = new System.Windows.Forms.StatusBarPanel();
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMainLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListMain
			// 
			this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
			this.imageListMain.Images.SetKeyName(0, "DataContainer_NewRecordHS.png");
			this.imageListMain.Images.SetKeyName(1, "DataContainer_MoveFirstHS.png");
			this.imageListMain.Images.SetKeyName(2, "DataContainer_MoveLastHS.png");
			this.imageListMain.Images.SetKeyName(3, "DataContainer_MoveNextHS.png");
			this.imageListMain.Images.SetKeyName(4, "DataContainer_MovePreviousHS.png");
			this.imageListMain.Images.SetKeyName(5, "DataContainer_MoveFirsHS.png");
			this.imageListMain.Images.SetKeyName(6, "20.bmp");
			// 
			// statusBarMain
			// 
			this.statusBarMain.Location = new System.Drawing.Point(0, 251);
			this.statusBarMain.Name = "statusBarMain";
			this.statusBarMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																								this.statusBarPanelMainLog,
																								this.statusBarPanelMain2,
																								this.statusBarPanelMain3});
			this.statusBarMain.ShowPanels = true;
			this.statusBarMain.Size = new System.Drawing.Size(292, 22);
			this.statusBarMain.TabIndex = 1;
			this.statusBarMain.Text = "statusBarMain";
			this.statusBarMain.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.statusBarMain_PanelClick);
			// 
			// statusBarPanelMainLog
			// 
			this.statusBarPanelMainLog.Name = "statusBarPanelMainLog";
			this.statusBarPanelMainLog.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.statusBarPanelMainLog.Width = 70;
			// 
			// statusBarPanelMain2
			// 
			this.statusBarPanelMain2.Name = "statusBarPanelMain2";
			this.statusBarPanelMain2.Text = "statusBarPanelMain2";
			this.statusBarPanelMain2.Width = 150;
			// 
			// statusBarPanelMain3
			// 
			this.statusBarPanelMain3.Name = "statusBarPanelMain3";
			this.statusBarPanelMain3.Text = "statusBarPanelMain3";
			this.statusBarPanelMain3.Width = 2000;
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
			this.pictureBoxLogo.Location = new System.Drawing.Point(3, 256);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(64, 15);
			this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxLogo.TabIndex = 2;
			this.pictureBoxLogo.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelBottom.Controls.Add(this.buttonClose);
			this.panelBottom.Location = new System.Drawing.Point(3, 222);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(289, 28);
			this.panelBottom.TabIndex = 3;
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Location = new System.Drawing.Point(211, 3);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click_1);
			// 
			// FormTemplate_0_1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.pictureBoxLogo);
			this.Controls.Add(this.statusBarMain);
			this.Name = "FormTemplate_0_1";
			this.Text = "FormTemplate_0_1";
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMainLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
