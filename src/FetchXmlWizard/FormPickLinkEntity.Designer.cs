namespace FetchXmlWizard
{
	partial class FormPickLinkEntity
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPickLinkEntity));
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.ccRelationships = new System.Windows.Forms.TreeView();
			this.imageListEntities = new System.Windows.Forms.ImageList(this.components);
			this.ccAlias = new System.Windows.Forms.TextBox();
			this.labelAlias = new System.Windows.Forms.Label();
			this.ccUseRelationship = new System.Windows.Forms.RadioButton();
			this.ccSpecifyRelationship = new System.Windows.Forms.RadioButton();
			this.labelFromEntity = new System.Windows.Forms.Label();
			this.ccFromEntity = new System.Windows.Forms.TextBox();
			this.labelFromAttribute = new System.Windows.Forms.Label();
			this.ccFromAttribute = new FetchXmlWizard.AttributeComboBox(this.components);
			this.ccToEntity = new FetchXmlWizard.EntityComboBox(this.components);
			this.labelToEntity = new System.Windows.Forms.Label();
			this.ccToAttribute = new FetchXmlWizard.AttributeComboBox(this.components);
			this.labelToAttribute = new System.Windows.Forms.Label();
			this.ccLinkType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(285, 478);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 100;
			this.buttonOk.Text = "&OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(366, 478);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 105;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// ccRelationships
			// 
			this.ccRelationships.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ccRelationships.HideSelection = false;
			this.ccRelationships.ImageIndex = 0;
			this.ccRelationships.ImageList = this.imageListEntities;
			this.ccRelationships.Location = new System.Drawing.Point(12, 35);
			this.ccRelationships.Name = "ccRelationships";
			this.ccRelationships.SelectedImageIndex = 0;
			this.ccRelationships.Size = new System.Drawing.Size(429, 240);
			this.ccRelationships.TabIndex = 1;
			this.ccRelationships.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ccRelationships_MouseDoubleClick);
			this.ccRelationships.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.CheckOkButton);
			// 
			// imageListEntities
			// 
			this.imageListEntities.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListEntities.ImageStream")));
			this.imageListEntities.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListEntities.Images.SetKeyName(0, "ico_16_customEntity.gif");
			this.imageListEntities.Images.SetKeyName(1, "ico_16_9004.gif");
			this.imageListEntities.Images.SetKeyName(2, "ico_16_1.gif");
			this.imageListEntities.Images.SetKeyName(3, "ico_16_2.gif");
			this.imageListEntities.Images.SetKeyName(4, "ico_16_3.gif");
			this.imageListEntities.Images.SetKeyName(5, "ico_16_4.gif");
			this.imageListEntities.Images.SetKeyName(6, "ico_16_5.gif");
			this.imageListEntities.Images.SetKeyName(7, "ico_16_8.gif");
			this.imageListEntities.Images.SetKeyName(8, "ico_16_9.gif");
			this.imageListEntities.Images.SetKeyName(9, "ico_16_10.gif");
			this.imageListEntities.Images.SetKeyName(10, "ico_16_112.gif");
			this.imageListEntities.Images.SetKeyName(11, "ico_16_123.gif");
			this.imageListEntities.Images.SetKeyName(12, "ico_16_125.gif");
			this.imageListEntities.Images.SetKeyName(13, "ico_16_127.gif");
			this.imageListEntities.Images.SetKeyName(14, "ico_16_129.gif");
			this.imageListEntities.Images.SetKeyName(15, "ico_16_131.gif");
			this.imageListEntities.Images.SetKeyName(16, "ico_16_132.gif");
			this.imageListEntities.Images.SetKeyName(17, "ico_16_134.gif");
			this.imageListEntities.Images.SetKeyName(18, "ico_16_136.gif");
			this.imageListEntities.Images.SetKeyName(19, "ico_16_137.gif");
			this.imageListEntities.Images.SetKeyName(20, "ico_16_138.gif");
			this.imageListEntities.Images.SetKeyName(21, "ico_16_141.gif");
			this.imageListEntities.Images.SetKeyName(22, "ico_16_142.gif");
			this.imageListEntities.Images.SetKeyName(23, "ico_16_1001.gif");
			this.imageListEntities.Images.SetKeyName(24, "ico_16_1010.gif");
			this.imageListEntities.Images.SetKeyName(25, "ico_16_1011.gif");
			this.imageListEntities.Images.SetKeyName(26, "ico_16_1013.gif");
			this.imageListEntities.Images.SetKeyName(27, "ico_16_1016.gif");
			this.imageListEntities.Images.SetKeyName(28, "ico_16_1022.gif");
			this.imageListEntities.Images.SetKeyName(29, "ico_16_1024.gif");
			this.imageListEntities.Images.SetKeyName(30, "ico_16_1026.gif");
			this.imageListEntities.Images.SetKeyName(31, "ico_16_1036.gif");
			this.imageListEntities.Images.SetKeyName(32, "ico_16_1038.gif");
			this.imageListEntities.Images.SetKeyName(33, "ico_16_1039.gif");
			this.imageListEntities.Images.SetKeyName(34, "ico_16_1055.gif");
			this.imageListEntities.Images.SetKeyName(35, "ico_16_1056.gif");
			this.imageListEntities.Images.SetKeyName(36, "ico_16_1070.gif");
			this.imageListEntities.Images.SetKeyName(37, "ico_16_1071.gif");
			this.imageListEntities.Images.SetKeyName(38, "ico_16_1080.gif");
			this.imageListEntities.Images.SetKeyName(39, "ico_16_1082.gif");
			this.imageListEntities.Images.SetKeyName(40, "ico_16_1083.gif");
			this.imageListEntities.Images.SetKeyName(41, "ico_16_1084.gif");
			this.imageListEntities.Images.SetKeyName(42, "ico_16_1085.gif");
			this.imageListEntities.Images.SetKeyName(43, "ico_16_1088.gif");
			this.imageListEntities.Images.SetKeyName(44, "ico_16_1089.gif");
			this.imageListEntities.Images.SetKeyName(45, "ico_16_1090.gif");
			this.imageListEntities.Images.SetKeyName(46, "ico_16_1091.gif");
			this.imageListEntities.Images.SetKeyName(47, "ico_16_2010.gif");
			this.imageListEntities.Images.SetKeyName(48, "ico_16_2011.gif");
			this.imageListEntities.Images.SetKeyName(49, "ico_16_2013.gif");
			this.imageListEntities.Images.SetKeyName(50, "ico_16_2020.gif");
			this.imageListEntities.Images.SetKeyName(51, "ico_16_4000.gif");
			this.imageListEntities.Images.SetKeyName(52, "ico_16_4001.gif");
			this.imageListEntities.Images.SetKeyName(53, "ico_16_4002.gif");
			this.imageListEntities.Images.SetKeyName(54, "ico_16_4003.gif");
			this.imageListEntities.Images.SetKeyName(55, "ico_16_4006.gif");
			this.imageListEntities.Images.SetKeyName(56, "ico_16_4007.gif");
			this.imageListEntities.Images.SetKeyName(57, "ico_16_4009.gif");
			this.imageListEntities.Images.SetKeyName(58, "ico_16_4200.gif");
			this.imageListEntities.Images.SetKeyName(59, "ico_16_4201.gif");
			this.imageListEntities.Images.SetKeyName(60, "ico_16_4202.gif");
			this.imageListEntities.Images.SetKeyName(61, "ico_16_4204.gif");
			this.imageListEntities.Images.SetKeyName(62, "ico_16_4206.gif");
			this.imageListEntities.Images.SetKeyName(63, "ico_16_4207.gif");
			this.imageListEntities.Images.SetKeyName(64, "ico_16_4208.gif");
			this.imageListEntities.Images.SetKeyName(65, "ico_16_4209.gif");
			this.imageListEntities.Images.SetKeyName(66, "ico_16_4210.gif");
			this.imageListEntities.Images.SetKeyName(67, "ico_16_4211.gif");
			this.imageListEntities.Images.SetKeyName(68, "ico_16_4212.gif");
			this.imageListEntities.Images.SetKeyName(69, "ico_16_4214.gif");
			this.imageListEntities.Images.SetKeyName(70, "ico_16_4230.gif");
			this.imageListEntities.Images.SetKeyName(71, "ico_16_4300.gif");
			this.imageListEntities.Images.SetKeyName(72, "ico_16_4400.gif");
			this.imageListEntities.Images.SetKeyName(73, "ico_16_4401.gif");
			this.imageListEntities.Images.SetKeyName(74, "ico_16_4402.gif");
			this.imageListEntities.Images.SetKeyName(75, "ico_16_4405.gif");
			this.imageListEntities.Images.SetKeyName(76, "ico_16_4406.gif");
			this.imageListEntities.Images.SetKeyName(77, "ico_16_4407.gif");
			this.imageListEntities.Images.SetKeyName(78, "ico_16_4500.gif");
			this.imageListEntities.Images.SetKeyName(79, "ico_16_4502.gif");
			this.imageListEntities.Images.SetKeyName(80, "ico_16_4503.gif");
			this.imageListEntities.Images.SetKeyName(81, "ico_16_5001.gif");
			this.imageListEntities.Images.SetKeyName(82, "ico_16_5002.gif");
			this.imageListEntities.Images.SetKeyName(83, "ico_16_5003.gif");
			this.imageListEntities.Images.SetKeyName(84, "ico_16_5004.gif");
			this.imageListEntities.Images.SetKeyName(85, "ico_16_5005.gif");
			this.imageListEntities.Images.SetKeyName(86, "ico_16_5006.gif");
			this.imageListEntities.Images.SetKeyName(87, "ico_16_5007.gif");
			this.imageListEntities.Images.SetKeyName(88, "ico_16_5008.gif");
			this.imageListEntities.Images.SetKeyName(89, "ico_16_5009.gif");
			this.imageListEntities.Images.SetKeyName(90, "ico_16_5010.gif");
			this.imageListEntities.Images.SetKeyName(91, "Attribute.ico");
			this.imageListEntities.Images.SetKeyName(92, "AllAttributes.ico");
			// 
			// ccAlias
			// 
			this.ccAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ccAlias.Location = new System.Drawing.Point(84, 439);
			this.ccAlias.Name = "ccAlias";
			this.ccAlias.Size = new System.Drawing.Size(357, 21);
			this.ccAlias.TabIndex = 20;
			// 
			// labelAlias
			// 
			this.labelAlias.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelAlias.AutoSize = true;
			this.labelAlias.Location = new System.Drawing.Point(12, 442);
			this.labelAlias.Name = "labelAlias";
			this.labelAlias.Size = new System.Drawing.Size(33, 13);
			this.labelAlias.TabIndex = 8;
			this.labelAlias.Text = "Alias:";
			// 
			// ccUseRelationship
			// 
			this.ccUseRelationship.AutoSize = true;
			this.ccUseRelationship.Location = new System.Drawing.Point(12, 12);
			this.ccUseRelationship.Name = "ccUseRelationship";
			this.ccUseRelationship.Size = new System.Drawing.Size(141, 17);
			this.ccUseRelationship.TabIndex = 0;
			this.ccUseRelationship.TabStop = true;
			this.ccUseRelationship.Text = "Use existing relationship";
			this.ccUseRelationship.UseVisualStyleBackColor = true;
			this.ccUseRelationship.CheckedChanged += new System.EventHandler(this.RelationshipModeChanged);
			// 
			// ccSpecifyRelationship
			// 
			this.ccSpecifyRelationship.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ccSpecifyRelationship.AutoSize = true;
			this.ccSpecifyRelationship.Location = new System.Drawing.Point(12, 281);
			this.ccSpecifyRelationship.Name = "ccSpecifyRelationship";
			this.ccSpecifyRelationship.Size = new System.Drawing.Size(168, 17);
			this.ccSpecifyRelationship.TabIndex = 2;
			this.ccSpecifyRelationship.TabStop = true;
			this.ccSpecifyRelationship.Text = "Specify relationship attributes";
			this.ccSpecifyRelationship.UseVisualStyleBackColor = true;
			this.ccSpecifyRelationship.CheckedChanged += new System.EventHandler(this.RelationshipModeChanged);
			// 
			// labelFromEntity
			// 
			this.labelFromEntity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelFromEntity.AutoSize = true;
			this.labelFromEntity.Location = new System.Drawing.Point(12, 307);
			this.labelFromEntity.Name = "labelFromEntity";
			this.labelFromEntity.Size = new System.Drawing.Size(66, 13);
			this.labelFromEntity.TabIndex = 11;
			this.labelFromEntity.Text = "From Entity:";
			// 
			// ccFromEntity
			// 
			this.ccFromEntity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ccFromEntity.Enabled = false;
			this.ccFromEntity.Location = new System.Drawing.Point(84, 304);
			this.ccFromEntity.Name = "ccFromEntity";
			this.ccFromEntity.Size = new System.Drawing.Size(357, 21);
			this.ccFromEntity.TabIndex = 10;
			// 
			// labelFromAttribute
			// 
			this.labelFromAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelFromAttribute.AutoSize = true;
			this.labelFromAttribute.Location = new System.Drawing.Point(12, 334);
			this.labelFromAttribute.Name = "labelFromAttribute";
			this.labelFromAttribute.Size = new System.Drawing.Size(54, 13);
			this.labelFromAttribute.TabIndex = 13;
			this.labelFromAttribute.Text = "Attribute:";
			// 
			// ccFromAttribute
			// 
			this.ccFromAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ccFromAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ccFromAttribute.FormattingEnabled = true;
			this.ccFromAttribute.HasEmptyOption = false;
			this.ccFromAttribute.Location = new System.Drawing.Point(84, 331);
			this.ccFromAttribute.Name = "ccFromAttribute";
			this.ccFromAttribute.SelectedAttributeMetadata = null;
			this.ccFromAttribute.SelectedAttributeName = null;
			this.ccFromAttribute.Size = new System.Drawing.Size(357, 21);
			this.ccFromAttribute.Sorted = true;
			this.ccFromAttribute.TabIndex = 11;
			this.ccFromAttribute.SelectedIndexChanged += new System.EventHandler(this.ccFromAttribute_SelectedIndexChanged);
			// 
			// ccToEntity
			// 
			this.ccToEntity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ccToEntity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ccToEntity.FormattingEnabled = true;
			this.ccToEntity.HasEmptyOption = false;
			this.ccToEntity.Location = new System.Drawing.Point(84, 358);
			this.ccToEntity.Name = "ccToEntity";
			this.ccToEntity.SelectedEntityMetadata = null;
			this.ccToEntity.SelectedEntityName = null;
			this.ccToEntity.Size = new System.Drawing.Size(357, 21);
			this.ccToEntity.Sorted = true;
			this.ccToEntity.TabIndex = 15;
			this.ccToEntity.SelectedIndexChanged += new System.EventHandler(this.ccToEntity_SelectedIndexChanged);
			// 
			// labelToEntity
			// 
			this.labelToEntity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelToEntity.AutoSize = true;
			this.labelToEntity.Location = new System.Drawing.Point(12, 361);
			this.labelToEntity.Name = "labelToEntity";
			this.labelToEntity.Size = new System.Drawing.Size(54, 13);
			this.labelToEntity.TabIndex = 16;
			this.labelToEntity.Text = "To Entity:";
			// 
			// ccToAttribute
			// 
			this.ccToAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ccToAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ccToAttribute.FormattingEnabled = true;
			this.ccToAttribute.HasEmptyOption = false;
			this.ccToAttribute.Location = new System.Drawing.Point(84, 385);
			this.ccToAttribute.Name = "ccToAttribute";
			this.ccToAttribute.SelectedAttributeMetadata = null;
			this.ccToAttribute.SelectedAttributeName = null;
			this.ccToAttribute.Size = new System.Drawing.Size(357, 21);
			this.ccToAttribute.Sorted = true;
			this.ccToAttribute.TabIndex = 18;
			this.ccToAttribute.SelectedIndexChanged += new System.EventHandler(this.ccToAttribute_SelectedIndexChanged);
			// 
			// labelToAttribute
			// 
			this.labelToAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelToAttribute.AutoSize = true;
			this.labelToAttribute.Location = new System.Drawing.Point(12, 388);
			this.labelToAttribute.Name = "labelToAttribute";
			this.labelToAttribute.Size = new System.Drawing.Size(54, 13);
			this.labelToAttribute.TabIndex = 17;
			this.labelToAttribute.Text = "Attribute:";
			// 
			// ccLinkType
			// 
			this.ccLinkType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ccLinkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ccLinkType.FormattingEnabled = true;
			this.ccLinkType.Items.AddRange(new object[] {
			"Default",
			"Natural",
			"Inner",
			"Outer"});
			this.ccLinkType.Location = new System.Drawing.Point(84, 412);
			this.ccLinkType.Name = "ccLinkType";
			this.ccLinkType.Size = new System.Drawing.Size(357, 21);
			this.ccLinkType.TabIndex = 19;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 415);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 13);
			this.label1.TabIndex = 107;
			this.label1.Text = "Link Type:";
			// 
			// FormPickLinkEntity
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(453, 513);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ccLinkType);
			this.Controls.Add(this.ccToAttribute);
			this.Controls.Add(this.labelToAttribute);
			this.Controls.Add(this.labelToEntity);
			this.Controls.Add(this.ccToEntity);
			this.Controls.Add(this.ccFromAttribute);
			this.Controls.Add(this.labelFromAttribute);
			this.Controls.Add(this.ccFromEntity);
			this.Controls.Add(this.labelFromEntity);
			this.Controls.Add(this.ccSpecifyRelationship);
			this.Controls.Add(this.ccUseRelationship);
			this.Controls.Add(this.labelAlias);
			this.Controls.Add(this.ccAlias);
			this.Controls.Add(this.ccRelationships);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPickLinkEntity";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Pick an entity";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TreeView ccRelationships;
		private System.Windows.Forms.ImageList imageListEntities;
		private System.Windows.Forms.TextBox ccAlias;
		private System.Windows.Forms.Label labelAlias;
		private System.Windows.Forms.RadioButton ccUseRelationship;
		private System.Windows.Forms.RadioButton ccSpecifyRelationship;
		private System.Windows.Forms.Label labelFromEntity;
		private System.Windows.Forms.TextBox ccFromEntity;
		private System.Windows.Forms.Label labelFromAttribute;
		private AttributeComboBox ccFromAttribute;
		private EntityComboBox ccToEntity;
		private System.Windows.Forms.Label labelToEntity;
		private AttributeComboBox ccToAttribute;
		private System.Windows.Forms.Label labelToAttribute;
		private System.Windows.Forms.ComboBox ccLinkType;
		private System.Windows.Forms.Label label1;
	}
}
