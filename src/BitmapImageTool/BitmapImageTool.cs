/*
 * Windows Forms tool that turns images into hex byte text for C code and turns such text back into
 * a bitmap. On the "To Text / Code" tab, picked image files are copied into toTextImages and each
 * is converted through QuaretiaBitmap. The bytes are formatted by OutputHex, and ImagesToText
 * arranges them as one array, separate arrays, or separate arrays plus an index array. The text
 * can be copied, saved with a nine-byte size header as .nci, or spliced into a Demo.cpp template.
 * On the "To Bitmap" tab, ParseFromHex reads hex in several notations, and UpdateFromText takes
 * the size from a parsed header or from the height list before rebuilding a bitmap. Each option
 * handler re-runs UpdateToText or UpdateFromText, so the output follows the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using VelteTro;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using System.Security;

namespace BitmapImageTool {
	public class BitmapImageTool : System.Windows.Forms.Form {
		private IContainer components;
		private System.Windows.Forms.TabControl tabs;
		private System.Windows.Forms.TabPage toTextPage;
		private System.Windows.Forms.TabPage fromTextPage;
		private System.Windows.Forms.Button toTextCopy;
		private System.Windows.Forms.Button toTextBrowse;
		private System.Windows.Forms.PictureBox toTextImage;
		private System.Windows.Forms.CheckBox toTextInvert;
		private System.Windows.Forms.Button toTextSaveData;
		private System.Windows.Forms.TextBox fromTextData;
		private System.Windows.Forms.CheckBox fromTextInvert;
		private System.Windows.Forms.Button fromTextBrowse;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PictureBox fromTextImage;
		private System.Windows.Forms.Button fromTextSave;
		private System.Windows.Forms.ComboBox fromTextHeight;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label fromTextWidth;
		private System.Windows.Forms.Button fromTextPaste;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox toTextOut;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button toTextProject;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.GroupBox toTextMulti;
		private System.Windows.Forms.RadioButton toTextIndexedArrays;
		private System.Windows.Forms.RadioButton toTextSeparateArrays;
		private System.Windows.Forms.RadioButton toTextOneArray;
		/// <summary>
		/// Loaded images, owned by the form and disposed when a new selection replaces them. Each
		/// Tag holds the file name without extension, which is used in the generated identifiers.
		/// </summary>
		List<Bitmap> toTextImages = new List<Bitmap>();
		bool toTextIsEmpty { get { return toTextImages.Count == 0; } }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// toTextMulti starts hidden and is only shown when several files are picked.
		/// fromTextHeight is a drop-down list, so only the listed multiples of 8 can be chosen.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BitmapImageTool));
			this.tabs = new System.Windows.Forms.TabControl();
			this.toTextPage = new System.Windows.Forms.TabPage();
			this.toTextMulti = new System.Windows.Forms.GroupBox();
			this.toTextIndexedArrays = new System.Windows.Forms.RadioButton();
			this.toTextSeparateArrays = new System.Windows.Forms.RadioButton();
			this.toTextOneArray = new System.Windows.Forms.RadioButton();
			this.label11 = new System.Windows.Forms.Label();
			this.toTextProject = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.toTextOut = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.toTextSaveData = new System.Windows.Forms.Button();
			this.toTextCopy = new System.Windows.Forms.Button();
			this.toTextBrowse = new System.Windows.Forms.Button();
			this.toTextImage = new System.Windows.Forms.PictureBox();
			this.toTextInvert = new System.Windows.Forms.CheckBox();
			this.fromTextPage = new System.Windows.Forms.TabPage();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.fromTextPaste = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.fromTextData = new System.Windows.Forms.TextBox();
			this.fromTextWidth = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.fromTextHeight = new System.Windows.Forms.ComboBox();
			this.fromTextImage = new System.Windows.Forms.PictureBox();
			this.fromTextSave = new System.Windows.Forms.Button();
			this.fromTextInvert = new System.Windows.Forms.CheckBox();
			this.fromTextBrowse = new System.Windows.Forms.Button();
			this.tabs.SuspendLayout();
			this.toTextPage.SuspendLayout();
			this.toTextMulti.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toTextImage)).BeginInit();
			this.fromTextPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fromTextImage)).BeginInit();
			this.SuspendLayout();
			// 
			// tabs
			// 
			this.tabs.AllowDrop = true;
			this.tabs.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
									| AnchorStyles.Left)
									| AnchorStyles.Right)));
			this.tabs.Controls.Add(this.toTextPage);
			this.tabs.Controls.Add(this.fromTextPage);
			this.tabs.Location = new System.Drawing.Point(13, 13);
			this.tabs.Multiline = true;
			this.tabs.Name = "tabs";
			this.tabs.SelectedIndex = 0;
			this.tabs.Size = new System.Drawing.Size(378, 451);
			this.tabs.TabIndex = 0;
			// 
			// toTextPage
			// 
			this.toTextPage.AllowDrop = true;
			this.toTextPage.Controls.Add(this.toTextMulti);
			this.toTextPage.Controls.Add(this.label11);
			this.toTextPage.Controls.Add(this.toTextProject);
			this.toTextPage.Controls.Add(this.label4);
			this.toTextPage.Controls.Add(this.toTextOut);
			this.toTextPage.Controls.Add(this.label7);
			this.toTextPage.Controls.Add(this.toTextSaveData);
			this.toTextPage.Controls.Add(this.toTextCopy);
			this.toTextPage.Controls.Add(this.toTextBrowse);
			this.toTextPage.Controls.Add(this.toTextImage);
			this.toTextPage.Controls.Add(this.toTextInvert);
			this.toTextPage.Location = new System.Drawing.Point(4, 22);
			this.toTextPage.Name = "toTextPage";
			this.toTextPage.Padding = new Padding(3);
			this.toTextPage.Size = new System.Drawing.Size(370, 425);
			this.toTextPage.TabIndex = 0;
			this.toTextPage.Text = "To Text / Code";
			this.toTextPage.UseVisualStyleBackColor = true;
			// 
			// toTextMulti
			// 
			this.toTextMulti.Controls.Add(this.toTextIndexedArrays);
			this.toTextMulti.Controls.Add(this.toTextSeparateArrays);
			this.toTextMulti.Controls.Add(this.toTextOneArray);
			this.toTextMulti.Location = new System.Drawing.Point(6, 27);
			this.toTextMulti.Name = "toTextMulti";
			this.toTextMulti.Size = new System.Drawing.Size(257, 128);
			this.toTextMulti.TabIndex = 91;
			this.toTextMulti.TabStop = false;
			this.toTextMulti.Text = "Multiple Image Options";
			this.toTextMulti.Visible = false;
			// 
			// toTextIndexedArrays
			// 
			this.toTextIndexedArrays.AutoSize = true;
			this.toTextIndexedArrays.Location = new System.Drawing.Point(6, 66);
			this.toTextIndexedArrays.Name = "toTextIndexedArrays";
			this.toTextIndexedArrays.Size = new System.Drawing.Size(203, 17);
			this.toTextIndexedArrays.TabIndex = 3;
			this.toTextIndexedArrays.Text = "In Separate Arrays with Index Array";
			this.toTextIndexedArrays.UseVisualStyleBackColor = true;
			this.toTextIndexedArrays.CheckedChanged += new System.EventHandler(this.toTextIndexedArrays_CheckedChanged);
			// 
			// toTextSeparateArrays
			// 
			this.toTextSeparateArrays.AutoSize = true;
			this.toTextSeparateArrays.Location = new System.Drawing.Point(6, 43);
			this.toTextSeparateArrays.Name = "toTextSeparateArrays";
			this.toTextSeparateArrays.Size = new System.Drawing.Size(117, 17);
			this.toTextSeparateArrays.TabIndex = 2;
			this.toTextSeparateArrays.Text = "In Separate Arrays";
			this.toTextSeparateArrays.UseVisualStyleBackColor = true;
			this.toTextSeparateArrays.CheckedChanged += new System.EventHandler(this.toTextSeparateArrays_CheckedChanged);
			// 
			// toTextOneArray
			// 
			this.toTextOneArray.AutoSize = true;
			this.toTextOneArray.Checked = true;
			this.toTextOneArray.Location = new System.Drawing.Point(6, 21);
			this.toTextOneArray.Name = "toTextOneArray";
			this.toTextOneArray.Size = new System.Drawing.Size(89, 17);
			this.toTextOneArray.TabIndex = 1;
			this.toTextOneArray.TabStop = true;
			this.toTextOneArray.Text = "In One Array";
			this.toTextOneArray.UseVisualStyleBackColor = true;
			this.toTextOneArray.CheckedChanged += new System.EventHandler(this.toTextOneArray_CheckedChanged);
			// 
			// label11
			// 
			this.label11.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.label11.Location = new System.Drawing.Point(270, 299);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(94, 57);
			this.label11.TabIndex = 88;
			this.label11.Text = "Create a project folder in the GU-7000 code library folder.";
			// 
			// toTextProject
			// 
			this.toTextProject.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.toTextProject.Location = new System.Drawing.Point(270, 359);
			this.toTextProject.Name = "toTextProject";
			this.toTextProject.Size = new System.Drawing.Size(94, 60);
			this.toTextProject.TabIndex = 83;
			this.toTextProject.Text = "Make Example Project";
			this.toTextProject.UseVisualStyleBackColor = true;
			this.toTextProject.Click += new System.EventHandler(this.toTextProject_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(7, 189);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(244, 21);
			this.label4.TabIndex = 82;
			this.label4.Text = "Code for GU-7000 Code Library";
			// 
			// toTextOut
			// 
			this.toTextOut.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
									| AnchorStyles.Left)
									| AnchorStyles.Right)));
			this.toTextOut.Font = new System.Drawing.Font("Consolas", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.toTextOut.Location = new System.Drawing.Point(11, 213);
			this.toTextOut.Multiline = true;
			this.toTextOut.Name = "toTextOut";
			this.toTextOut.ReadOnly = true;
			this.toTextOut.Size = new System.Drawing.Size(253, 206);
			this.toTextOut.TabIndex = 81;
			this.toTextOut.WordWrap = false;
			this.toTextOut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toTextOut_KeyDown);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(3, 3);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(108, 21);
			this.label7.TabIndex = 80;
			this.label7.Text = "Select Image";
			// 
			// toTextSaveData
			// 
			this.toTextSaveData.Location = new System.Drawing.Point(269, 95);
			this.toTextSaveData.Name = "toTextSaveData";
			this.toTextSaveData.Size = new System.Drawing.Size(94, 60);
			this.toTextSaveData.TabIndex = 79;
			this.toTextSaveData.Text = "Save Raw Image Data";
			this.toTextSaveData.UseVisualStyleBackColor = true;
			this.toTextSaveData.Click += new System.EventHandler(this.toTextSaveData_Click);
			// 
			// toTextCopy
			// 
			this.toTextCopy.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.toTextCopy.Location = new System.Drawing.Point(270, 213);
			this.toTextCopy.Name = "toTextCopy";
			this.toTextCopy.Size = new System.Drawing.Size(94, 60);
			this.toTextCopy.TabIndex = 78;
			this.toTextCopy.Text = "Copy Code to Clipboard";
			this.toTextCopy.UseVisualStyleBackColor = true;
			this.toTextCopy.Click += new System.EventHandler(this.toTextCopy_Click);
			// 
			// toTextBrowse
			// 
			this.toTextBrowse.Location = new System.Drawing.Point(269, 27);
			this.toTextBrowse.Name = "toTextBrowse";
			this.toTextBrowse.Size = new System.Drawing.Size(94, 60);
			this.toTextBrowse.TabIndex = 75;
			this.toTextBrowse.Text = "Select Image";
			this.toTextBrowse.UseVisualStyleBackColor = true;
			this.toTextBrowse.Click += new System.EventHandler(this.toTextBrowse_Click);
			// 
			// toTextImage
			// 
			this.toTextImage.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.toTextImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.toTextImage.Location = new System.Drawing.Point(7, 27);
			this.toTextImage.Name = "toTextImage";
			this.toTextImage.Size = new System.Drawing.Size(256, 128);
			this.toTextImage.TabIndex = 77;
			this.toTextImage.TabStop = false;
			this.toTextImage.Click += new System.EventHandler(this.toTextImage_Click);
			// 
			// toTextInvert
			// 
			this.toTextInvert.AutoSize = true;
			this.toTextInvert.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.toTextInvert.Location = new System.Drawing.Point(270, 161);
			this.toTextInvert.Name = "toTextInvert";
			this.toTextInvert.Size = new System.Drawing.Size(105, 21);
			this.toTextInvert.TabIndex = 76;
			this.toTextInvert.Text = "Invert Image";
			this.toTextInvert.UseVisualStyleBackColor = true;
			this.toTextInvert.CheckedChanged += new System.EventHandler(this.toTextInvert_CheckedChanged);
			// 
			// fromTextPage
			// 
			this.fromTextPage.Controls.Add(this.label10);
			this.fromTextPage.Controls.Add(this.label9);
			this.fromTextPage.Controls.Add(this.label6);
			this.fromTextPage.Controls.Add(this.label5);
			this.fromTextPage.Controls.Add(this.label1);
			this.fromTextPage.Controls.Add(this.fromTextPaste);
			this.fromTextPage.Controls.Add(this.label3);
			this.fromTextPage.Controls.Add(this.label8);
			this.fromTextPage.Controls.Add(this.fromTextData);
			this.fromTextPage.Controls.Add(this.fromTextWidth);
			this.fromTextPage.Controls.Add(this.label2);
			this.fromTextPage.Controls.Add(this.fromTextHeight);
			this.fromTextPage.Controls.Add(this.fromTextImage);
			this.fromTextPage.Controls.Add(this.fromTextSave);
			this.fromTextPage.Controls.Add(this.fromTextInvert);
			this.fromTextPage.Controls.Add(this.fromTextBrowse);
			this.fromTextPage.Location = new System.Drawing.Point(4, 22);
			this.fromTextPage.Name = "fromTextPage";
			this.fromTextPage.Padding = new Padding(3);
			this.fromTextPage.Size = new System.Drawing.Size(370, 425);
			this.fromTextPage.TabIndex = 1;
			this.fromTextPage.Text = "To Bitmap";
			this.fromTextPage.UseVisualStyleBackColor = true;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(269, 236);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(87, 51);
			this.label10.TabIndex = 88;
			this.label10.Text = "Height is rounded up to the next 8 pixels. Image is distorted if the height is wrong.";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(11, 32);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(90, 84);
			this.label9.TabIndex = 87;
			this.label9.Text = "Load data from file or paste only the image data into the box below.";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Consolas", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.ForeColor = System.Drawing.Color.Black;
			this.label6.Location = new System.Drawing.Point(123, 79);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(127, 26);
			this.label6.TabIndex = 86;
			this.label6.Text = "0x00,0x08,0x24,0x04,\r\n0x04,0x24,0x08,0x00";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.ForeColor = System.Drawing.Color.Silver;
			this.label5.Location = new System.Drawing.Point(106, 51);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(211, 78);
			this.label5.TabIndex = 85;
			this.label5.Text = "// 8x8 image \"smile\"\r\nuint8_t image[] = {\r\n\r\n\r\n};\r\nvfd.GU7000_drawImage(8, 8, image" +
				");";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(105, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 15);
			this.label1.TabIndex = 84;
			this.label1.Text = "Example Data";
			// 
			// fromTextPaste
			// 
			this.fromTextPaste.Location = new System.Drawing.Point(268, 160);
			this.fromTextPaste.Name = "fromTextPaste";
			this.fromTextPaste.Size = new System.Drawing.Size(93, 38);
			this.fromTextPaste.TabIndex = 82;
			this.fromTextPaste.Text = "Paste From Clipboard";
			this.fromTextPaste.UseVisualStyleBackColor = true;
			this.fromTextPaste.Click += new System.EventHandler(this.fromTextPaste_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(6, 3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(147, 17);
			this.label3.TabIndex = 39;
			this.label3.Text = "Put Image Data in Box";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(173, 248);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(21, 21);
			this.label8.TabIndex = 81;
			this.label8.Text = "×";
			// 
			// fromTextData
			// 
			this.fromTextData.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fromTextData.Location = new System.Drawing.Point(12, 132);
			this.fromTextData.Multiline = true;
			this.fromTextData.Name = "fromTextData";
			this.fromTextData.Size = new System.Drawing.Size(253, 87);
			this.fromTextData.TabIndex = 36;
			this.fromTextData.WordWrap = false;
			this.fromTextData.TextChanged += new System.EventHandler(this.fromTextData_TextChanged);
			this.fromTextData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fromTextData_KeyDown);
			// 
			// fromTextWidth
			// 
			this.fromTextWidth.AutoSize = true;
			this.fromTextWidth.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fromTextWidth.Location = new System.Drawing.Point(130, 248);
			this.fromTextWidth.Name = "fromTextWidth";
			this.fromTextWidth.Size = new System.Drawing.Size(37, 21);
			this.fromTextWidth.TabIndex = 80;
			this.fromTextWidth.Text = "000";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(3, 248);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(121, 21);
			this.label2.TabIndex = 79;
			this.label2.Text = "Set Image Size";
			// 
			// fromTextHeight
			// 
			this.fromTextHeight.DropDownStyle = ComboBoxStyle.DropDownList;
			this.fromTextHeight.FormattingEnabled = true;
			this.fromTextHeight.Items.AddRange(new object[] {
									"8",
									"16",
									"24",
									"32",
									"40",
									"48",
									"56",
									"64",
									"72",
									"80"});
			this.fromTextHeight.Location = new System.Drawing.Point(200, 248);
			this.fromTextHeight.Name = "fromTextHeight";
			this.fromTextHeight.Size = new System.Drawing.Size(53, 21);
			this.fromTextHeight.TabIndex = 78;
			this.fromTextHeight.SelectedIndexChanged += new System.EventHandler(this.fromTextHeight_SelectedIndexChanged);
			// 
			// fromTextImage
			// 
			this.fromTextImage.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.fromTextImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fromTextImage.Location = new System.Drawing.Point(4, 290);
			this.fromTextImage.Name = "fromTextImage";
			this.fromTextImage.Size = new System.Drawing.Size(256, 128);
			this.fromTextImage.TabIndex = 77;
			this.fromTextImage.TabStop = false;
			// 
			// fromTextSave
			// 
			this.fromTextSave.Location = new System.Drawing.Point(269, 290);
			this.fromTextSave.Name = "fromTextSave";
			this.fromTextSave.Size = new System.Drawing.Size(90, 128);
			this.fromTextSave.TabIndex = 76;
			this.fromTextSave.Text = "Save Image";
			this.fromTextSave.UseVisualStyleBackColor = true;
			this.fromTextSave.Click += new System.EventHandler(this.fromTextSave_Click);
			// 
			// fromTextInvert
			// 
			this.fromTextInvert.AutoSize = true;
			this.fromTextInvert.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fromTextInvert.Location = new System.Drawing.Point(268, 204);
			this.fromTextInvert.Name = "fromTextInvert";
			this.fromTextInvert.Size = new System.Drawing.Size(105, 21);
			this.fromTextInvert.TabIndex = 35;
			this.fromTextInvert.Text = "Invert Image";
			this.fromTextInvert.UseVisualStyleBackColor = true;
			this.fromTextInvert.CheckedChanged += new System.EventHandler(this.fromTextInvert_CheckedChanged);
			// 
			// fromTextBrowse
			// 
			this.fromTextBrowse.Location = new System.Drawing.Point(269, 132);
			this.fromTextBrowse.Name = "fromTextBrowse";
			this.fromTextBrowse.Size = new System.Drawing.Size(93, 22);
			this.fromTextBrowse.TabIndex = 34;
			this.fromTextBrowse.Text = "Load From File";
			this.fromTextBrowse.UseVisualStyleBackColor = true;
			this.fromTextBrowse.Click += new System.EventHandler(this.fromTextBrowse_Click);
			// 
			// BitmapImageTool
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(397, 469);
			this.Controls.Add(this.tabs);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BitmapImageTool";
			this.Text = "Bitmap Image Tool for GU-7000";
			this.tabs.ResumeLayout(false);
			this.toTextPage.ResumeLayout(false);
			this.toTextPage.PerformLayout();
			this.toTextMulti.ResumeLayout(false);
			this.toTextMulti.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.toTextImage)).EndInit();
			this.fromTextPage.ResumeLayout(false);
			this.fromTextPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fromTextImage)).EndInit();
			this.ResumeLayout(false);
		}
		
		public BitmapImageTool()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Setting the data fires TextChanged before any height is chosen, so UpdateFromText
			// finds no height to parse and stops. Setting the height to "8" on the next line then
			// redraws: 8 bytes at height 8 give width 8*8/8 = 8.
			fromTextData.Text = "0x00,0x08,0x24,0x04,0x04,0x24,0x08,0x00";
			fromTextHeight.Text = "8";
		}

		/// <summary>
		/// Writes each byte as two lowercase hex digits wrapped in numPrefix and numSuffix,
		/// lineWidth bytes per line. Lines are joined by CRLF, each opens with linePrefix and
		/// closes with lineSuffix, and separator goes between bytes within a line. A lineWidth of
		/// zero divides by zero if data is non-empty.
		/// </summary>
		public static string OutputHex(byte[] data, Size size, int lineWidth, bool header, string linePrefix, string lineSuffix, string numPrefix, string numSuffix, string seperator)
		{
			StringBuilder strBuilder = new StringBuilder();

			if (header) {
				byte[] bytesHeader = new byte [] {
					31, 40, 102, 17, 0, 0, 0, 0, 1
				};
				//NOTE: this will overflow at larger width/height values.
				bytesHeader[4] = (byte)size.Width;
				// Width is split into low and high bytes, e.g. 300 gives 44 and 1. Height is
				// stored in units of 8 rows, so 64 gives 8 and 0.
				bytesHeader[5] = (byte)(size.Width / 256);
				bytesHeader[6] = (byte)(size.Height / 8);
				bytesHeader[7] = (byte)(size.Height / 8 / 256);
				// The header is formatted by a recursive call with header off, so it gets its own
				// line ahead of the data.
				strBuilder.AppendLine(OutputHex(bytesHeader, Size.Empty, 16, false, linePrefix, lineSuffix, numPrefix, numSuffix, seperator));
			}
			for (int i = 0; i < data.Length; i++) {
				if (i % lineWidth == 0) {
					if (i == 0) {
						strBuilder.Append(linePrefix);
					} else {
						strBuilder.Append("\r\n").Append(linePrefix);
					}
				}
				strBuilder.Append(numPrefix).AppendFormat("{0:x02}",data[i]).Append(numSuffix);
				// The last byte of every line, and the very last byte, takes lineSuffix instead of
				// separator. With ImageToText's arguments both are commas, so the text ends in a
				// comma.
				if ((i + 1) % lineWidth == 0 || i + 1 == data.Length) {
					strBuilder.Append(lineSuffix);
				} else {
					strBuilder.Append(seperator);
				}
			}
			return strBuilder.ToString();
		}
		
		void toTextImage_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Multiselect = true;
			ofd.Filter = "All Images|*.bmp;*.jpeg;*.jpg;*.gif;*.tiff;*tif;*.png"
				+ "|Bitmap (*.bmp)|*.bmp"
				+ "|JPEG (*.jpeg;*.jpg)|*.jpeg;*.jpg"
				+ "|GIF (*.gif)|*.gif"
				+ "|TIFF (*.tiff;*.tif)|*.tiff;*.tif"
				+ "|PNG (*.png)|*.png"
				+ "|All files (*.*)|*.*";
			// Files go into a new list first, so a non-image leaves the current images in place.
			if (ofd.ShowDialog() == DialogResult.OK) {
				// The files are read into a new list first, so a file that is not an image leaves the
				// images already shown in place.
				var images = new List<Bitmap>();
				foreach (string file in ofd.FileNames) {
					try {
						// The file is copied into a new Bitmap and the loaded Image is disposed,
						// which releases the file. Image.FromFile reports a non-image file as
						// OutOfMemoryException.
						using (Image img = Image.FromFile(file)) {
							var bmp = new Bitmap(img);
							bmp.Tag = Path.GetFileNameWithoutExtension(file);
							images.Add(bmp);
						}
					} catch (OutOfMemoryException) {
						foreach (Bitmap img in images) { img.Dispose(); }
						MessageBox.Show("Could not open " + file + ". It may not be an image.");
						return;
					}
				}
				toTextMulti.Visible = (ofd.FileNames.Length > 1);
				foreach (Bitmap img in toTextImages) { img.Dispose(); }
				toTextImages = images;
				// Only the first image is previewed. An OK result means at least one file was
				// picked, so index 0 exists.
				toTextImage.Image = toTextImages[0];
				UpdateToText();
			}
		}

		/// <summary>
		/// Converts one image, inverted if the checkbox is set, into comma-separated 0x bytes, 16
		/// per line with a four-space indent. With isCode it wraps them in a named static array
		/// whose name comes from the file name in Tag.
		/// </summary>
		string ImageToText(Bitmap img, bool isCode, bool useHeader)
		{
			var bmp = new QuaretiaBitmap(img, toTextInvert.Checked);
			string s = OutputHex(bmp.Data, bmp.Size, 16, useHeader,
			                     "    ", ",", "0x", "", ",");
			s = s.Substring(0, s.Length-1); //remove last comma
			if (isCode) {
				string fmt = "/* {0}x{1} image \"{2}\" */\r\n"
					+ "static const uint8_t image_{2}[] = {{\r\n{3}\r\n}};\r\n";
				s = String.Format(fmt, bmp.Width, bmp.Height, img.Tag, s);
			}
			return s;
		}

		/// <summary>
		/// A single image always gets its own array. With several images, the radio buttons choose
		/// one shared array with a comment per image, or one array per image, plus an index of
		/// pointers when indexed arrays are chosen.
		/// </summary>
		string ImagesToText(bool isCode, bool useHeader)
		{
			var sb = new StringBuilder();
			if (toTextImages.Count == 1) {
				foreach (Bitmap img in toTextImages) {
					sb.Append(ImageToText(img, isCode, useHeader));
					sb.Append("\r\n");
				}
			} else if (toTextOneArray.Checked) {
				if (isCode) {
					sb.Append("static const uint8_t image[] = {\r\n");
				}
				foreach (Bitmap img in toTextImages) {
					if (isCode) {
						sb.AppendFormat("    /* {0}x{1} \"{2}\" */\r\n",
						                img.Width, img.Height, img.Tag);
					}
					sb.Append(ImageToText(img, false, useHeader));
					sb.Append(",\r\n\r\n");
				}
				if (isCode) {
					// Removes the ",\r\n\r\n" that follows the last image so the array closes
					// cleanly. Without isCode that trailing text is kept.
					sb.Length -= 5;
					sb.Append("\r\n};\r\n");
				}
			} else {
				foreach (Bitmap img in toTextImages) {
					sb.Append(ImageToText(img, isCode, useHeader));
					sb.Append("\r\n");
				}
				if (isCode && toTextIndexedArrays.Checked) {
					sb.Append("static const uint8_t* images[] = {\r\n");
					foreach (Bitmap img in toTextImages) {
						sb.AppendFormat("    image_{0},\r\n", img.Tag);
					}
					sb.Append("};");
				}
			}
			return sb.ToString();
		}

		void UpdateToText()
		{
			if (toTextIsEmpty)
				return;
			// The display always shows code form without the size header. The header is only
			// written by toTextSaveData_Click.
			toTextOut.Text = ImagesToText(true, false);
		}
		
		void toTextBrowse_Click(object sender, EventArgs e)
		{
			toTextImage_Click(sender, e);
		}
		void toTextCopy_Click(object sender, EventArgs e)
		{
			if (toTextIsEmpty)
				return;
			if (toTextOut.Text == "" || toTextOut == null)
				return;
			try {
				 // Clipboard.SetText throws ExternalException when the clipboard cannot be opened.
				 Clipboard.SetText(toTextOut.Text);
			} catch (System.Runtime.InteropServices.ExternalException) {
				MessageBox.Show("Could not copy. Another program may be locking the clipboard.");
			}
		}

		/// <summary>
		/// Builds the draw calls that go into Demo.cpp. For one shared array or an indexed loop,
		/// the first image's width and height are used for every image. Otherwise there is one call
		/// per image, each with its own size and array name.
		/// </summary>
		string ToTextDisplayCode()
		{
			if (toTextImages.Count > 1) {
				if (toTextOneArray.Checked) {
					return string.Format(
						"    vfd.GU7000_drawImage({0},{1},image);\r\n",
						toTextImages[0].Width, toTextImages[0].Height
					);
				}
				if (toTextIndexedArrays.Checked) {
					return string.Format(
						"    for (unsigned i = 0; i < sizeof images/sizeof images[0]; i++)\r\n"
						+ "       vfd.GU7000_drawImage({0},{1},images[i]);\r\n",
						toTextImages[0].Width, toTextImages[0].Height
					);
				}
			}
			var sb = new StringBuilder();
			foreach (Bitmap img in toTextImages) {
				sb.AppendFormat(
					"    vfd.GU7000_drawImage({0},{1},image_{2});\r\n",
					img.Width, img.Height, img.Tag
				);
			}
			return sb.ToString();
		}
		
		void toTextSaveData_Click(object sender, EventArgs e)
		{
			if (toTextIsEmpty)
				return;
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Bitmap Image Data (*.nci)|*.nci";
			if (sfd.ShowDialog() == DialogResult.OK) {
				using (StreamWriter sw = new StreamWriter(sfd.FileName)) {
					// Raw data form: no C declarations, but each image is preceded by the size
					// header, which ParseFromHex can read back.
					sw.Write(ImagesToText(false, true));
				}
			}
		}

		void toTextInvert_CheckedChanged(object sender, EventArgs e)
		{
			UpdateToText();
		}
		void toTextOneArray_CheckedChanged(object sender, EventArgs e)
		{
			UpdateToText();
		}
		void toTextSeparateArrays_CheckedChanged(object sender, EventArgs e)
		{
			UpdateToText();
		}
		void toTextIndexedArrays_CheckedChanged(object sender, EventArgs e)
		{
			UpdateToText();
		}

		/// <summary>
		/// The source folder is a relative path, resolved against the current working directory.
		/// Every file in it is copied into the chosen folder, overwriting existing files. Demo.cpp
		/// is then read from the source folder, its two marker lines are replaced with the
		/// displayed code and the draw calls, and it is written over the copy. Explorer is finally
		/// opened on the folder.
		/// </summary>
		void toTextProject_Click(object sender, EventArgs e)
		{
			if (toTextIsEmpty)
				return;

			FolderBrowserDialog fbd = new FolderBrowserDialog();
			if (fbd.ShowDialog() == DialogResult.OK) {
				string demo = "";
				string pasteHere = "//XXX PASTE IMAGE DATA HERE XXX";
				string pasteHereCode = "//XXX PASTE IMAGE CODE HERE XXX";
				string sourceFolder = "WinAVR Files";

				string[] files;
				try {
					files = Directory.GetFiles(sourceFolder);
				} catch (DirectoryNotFoundException) {
					MessageBox.Show("The project source folder no longer exists. This application may need to be reinstalled.");
					return;
				}
				foreach (string s in files) {
					try {
						File.Copy(s, Path.Combine(fbd.SelectedPath, Path.GetFileName(s)), true);
					} catch (UnauthorizedAccessException) {
						MessageBox.Show("Access denied while copying " + s + ".");
						return;
					} catch (PathTooLongException) {
						MessageBox.Show("The path to the selected folder is too long.");
						return;
					} catch (DirectoryNotFoundException) {
						MessageBox.Show("The selected folder no longer exists.");
						return;
					} catch (FileNotFoundException) {
						MessageBox.Show("The " + s + " file was deleted. This application may need to be reinstalled.");
						return;
					} catch (IOException) {
						MessageBox.Show("An unknown error occurred while copying " + s + ".");
						return;
					}
				}

				try {
					demo = File.ReadAllText(Path.Combine(sourceFolder, "Demo.cpp"));
				} catch (PathTooLongException) {
					MessageBox.Show("The path to the project source folder is too long. Please install this application in a less complicated folder.");
					return;
				} catch (DirectoryNotFoundException) {
					MessageBox.Show("The project source folder no longer exists. This application may need to be reinstalled.");
					return;
				} catch (FileNotFoundException) {
					MessageBox.Show("The Demo.cpp file was deleted. This application may need to be reinstalled.");
					return;
				} catch (IOException) {
					MessageBox.Show("An unknown error occurred while copying Demo.cpp.");
					return;
				} catch (UnauthorizedAccessException) {
					MessageBox.Show("Access denied while copying Demo.cpp.");
					return;
				} catch (SecurityException) {
					MessageBox.Show("Access denied while copying Demo.cpp.");
					return;
				}
				// Both markers are checked before anything is written, so a template missing
				// either one leaves the copied Demo.cpp unchanged.
				if (demo.IndexOf(pasteHere) < 0 || demo.IndexOf(pasteHereCode) < 0){
					MessageBox.Show("Demo.cpp must contain \""+pasteHere+"\" and \""+pasteHereCode+"\" where the code should be pasted. This application may need to be reinstalled.");
					return;
				}
				demo = demo.Replace(pasteHere, toTextOut.Text
				                    ).Replace(pasteHereCode, ToTextDisplayCode());
				try {
					File.WriteAllText(fbd.SelectedPath + @"\Demo.cpp", demo);
				} catch (PathTooLongException) {
					MessageBox.Show("The path to the selected folder is too long.");
					return;
				} catch (DirectoryNotFoundException) {
					MessageBox.Show("The selected folder no longer exists.");
					return;
				} catch (IOException) {
					MessageBox.Show("An unknown error occurred while copying Demo.cpp.");
					return;
				} catch (UnauthorizedAccessException) {
					MessageBox.Show("Access denied while copying Demo.cpp.");
					return;
				} catch (SecurityException) {
					MessageBox.Show("Access denied while copying Demo.cpp.");
					return;
				}
				Process.Start("explorer.exe", "\"" + fbd.SelectedPath + "\"");
			}
		}
		
		void fromTextData_KeyDown(object sender, KeyEventArgs e)
		{
			// select all
			if (e.KeyCode == Keys.A && e.Control) {
				(sender as TextBox).SelectAll();
				e.SuppressKeyPress = true; // ding!
				e.Handled = true;          // ding!
			}
		}

		byte[] ParseFromHex(string text, out int x, out int y)
		{
			List<byte> ret = new List<byte>();
			int i = 0;
			x = y = -1;
			// Strips assembler-style directives so only the byte tokens remain before splitting.
			text = text.Replace(".db", "").Replace("dt", "").Replace("PRT", "");
			string[] data = text.Split(new char[] { ',', ' ', '\t', ';', '\r', '\n' },
			                           StringSplitOptions.RemoveEmptyEntries);
			try {
				for (i = 0; i < data.Length; i++) {
					// Prefixed tokens read exactly the two characters after the prefix, so
					// "0x0824" yields only 0x08. A token too short, like "0x5", throws
					// ArgumentOutOfRangeException and the whole parse returns null.
					if (data[i].StartsWith("0x")||data[i].StartsWith("&h")||data[i].StartsWith("&H")||data[i].StartsWith("\\x")) {
						ret.Add(byte.Parse(data[i].Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
					} else if (data[i].StartsWith("$")) {
						ret.Add(byte.Parse(data[i].Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
					} else if (data[i].StartsWith("[") && data[i].EndsWith("]")) {
						ret.Add(byte.Parse(data[i].Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
					} else if (data[i].EndsWith("h") || data[i].EndsWith("H")) {
						ret.Add(byte.Parse(data[i].Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
					} else if (data[i].Length == 2) {
						ret.Add(byte.Parse(data[i], System.Globalization.NumberStyles.AllowHexSpecifier));
					} else {
						// Unprefixed tokens longer than two characters are read as consecutive
						// pairs, e.g. "0824" gives 0x08 and 0x24. An odd trailing character is
						// skipped, and a one-character token adds nothing.
						for (int j = 0; j < data[i].Length - 1; j += 2) {
							ret.Add(byte.Parse(data[i].Substring(j, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
						}
					}
				}
			} catch (FormatException) {
				return null;
			} catch (ArgumentOutOfRangeException) {
				return null;
			}
			// A leading header of 9 or more bytes starting 31, 40, 102, 17 sets the size and is
			// removed from the data. For example 8, 0, 1, 0 in bytes 4 to 7 gives x = 8 and y =
			// 1*8 = 8. Without a header, x and y stay -1.
			if (ret.Count >= 9 && ret[0] == 31 && ret[1] == 40 && ret[2] == 102 && ret[3] == 17) {
				x = ret[4] + ret[5] * 256;
				y = ret[6] * 8 + ret[7] * 8 * 256;
				ret.RemoveRange(0, 9);
			}
			return ret.ToArray();
		}

		void fromTextBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Raw Image Data (*.nci)|*.nci";
			if (ofd.ShowDialog() == DialogResult.OK) {
				// Setting the text raises TextChanged, which redraws the preview.
				fromTextData.Text = File.ReadAllText(ofd.FileName);
			}
		}
		void fromTextSave_Click(object sender, EventArgs e)
		{
			if (fromTextImage.Image == null)
				return;
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Bitmap (*.bmp)|*.bmp|All Files (*.*)|*.*";
			if (sfd.ShowDialog() == DialogResult.OK) {
				// Always written in BMP format, whatever extension the chosen file name has.
				fromTextImage.Image.Save(sfd.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
			}
		}
		
		void fromTextData_TextChanged(object sender, EventArgs e)
		{
			UpdateFromText();
		}
		void fromTextInvert_CheckedChanged(object sender, EventArgs e)
		{
			UpdateFromText();
		}
		void fromTextHeight_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateFromText();
		}

		void fromTextPaste_Click(object sender, EventArgs e)
		{
			try {
				if (Clipboard.ContainsText()) {
					// The height is cleared first, so pasted data without a header has no height
					// for UpdateFromText to parse. No image is drawn until a height is picked.
					fromTextHeight.Text = null;
					fromTextData.Text = Clipboard.GetText();
				}
			} catch (System.Runtime.InteropServices.ExternalException) {
				MessageBox.Show("Could not paste. Another program may be locking the clipboard.");
			}
		}
		
		void UpdateFromText()
		{
			string text = fromTextData.Text;
			if (fromTextImage.Image != null) {
				// The old preview is disposed before parsing, so every early return below leaves
				// the box empty.
				fromTextImage.Image.Dispose();
				fromTextImage.Image = null;
			}
			if (text.Length == 0)
				return;
			// parse text data into an array of bytes
			int x, y;
			byte[] data = ParseFromHex(text, out x, out y);
			if (data == null)
				return;
			if (x > 0 && y > 0) {
				// set fields from data image size parameters
				fromTextWidth.Text = x.ToString();
				// Setting the height text can select another list item and raise
				// SelectedIndexChanged, which re-enters this method.
				fromTextHeight.Text = y.ToString();
			} else {
				// set width from height parameter and data length
				try {
					y = Int32.Parse(fromTextHeight.Text);
				} catch (FormatException) {
					return;
				}
				// Each byte covers 8 rows of one column, so the width is total bits over height,
				// rounded down. For example 40 bytes at height 16 give 8*40/16 = 20.
				x = 8 * data.Length/y;
				fromTextWidth.Text = x.ToString();
			}
			// Data holding only a header, or no bytes at all, gives width 0 and nothing is drawn.
			if (x <= 0 || y <= 0)
				return;
			Bitmap bmp;
			VelteTro.QuaretiaBitmap gubmp;
			// QuaretiaBitmap throws ArgumentException when x by y needs more bytes than the data
			// holds. That case is reported here rather than shown.
			try {
				gubmp = new VelteTro.QuaretiaBitmap(x, y, data);
			} catch (ArgumentException) {
				MessageBox.Show("Dimensions too large for the given data.");
				return;
			}
			bmp = gubmp.ToWindowsBmp(fromTextInvert.Checked);
			// A re-entrant call raised by setting the height may already have set a preview, so it
			// is disposed before the new bitmap replaces it.
			if (fromTextImage.Image != null) {
				fromTextImage.Image.Dispose();
				fromTextImage.Image = null;
			}
			fromTextImage.Image = bmp;
		}

		/// <summary>
		/// Same Ctrl+A select-all handling as fromTextData_KeyDown, applied to the read-only output
		/// box.
		/// </summary>
		void toTextOut_KeyDown(object sender, KeyEventArgs e)
		{
			// select all
			if (e.KeyCode == Keys.A && e.Control) {
				(sender as TextBox).SelectAll();
				e.SuppressKeyPress = true; // ding!
				e.Handled = true;          // ding!
			}
		}
	}
}
