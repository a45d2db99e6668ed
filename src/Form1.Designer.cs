using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SpeechAnalyzer
{
    partial class Form1
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbl_coords = new System.Windows.Forms.Label();
            this.Open_Dialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_file = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_LoadMovie = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SaveDataFrameSubtraction = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SaveDataFaceDetection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_saveDataOpticalFlow = new System.Windows.Forms.ToolStripMenuItem();
            this.writeAVideoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aUTHORToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_info = new System.Windows.Forms.ToolStripMenuItem();
            this.context_mnu_sizer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.doubleSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.movieSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.movieHalfSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btt_forward = new System.Windows.Forms.Button();
            this.btt_backward = new System.Windows.Forms.Button();
            this.lbl_title_fps = new System.Windows.Forms.Label();
            this.txt_fps = new System.Windows.Forms.TextBox();
            this.txt_frames = new System.Windows.Forms.TextBox();
            this.lbl_frames_total = new System.Windows.Forms.Label();
            this.btt_Play = new System.Windows.Forms.Button();
            this.txt_frame_nr = new System.Windows.Forms.TextBox();
            this.lbl_frame_nr = new System.Windows.Forms.Label();
            this.scr_movie = new System.Windows.Forms.HScrollBar();
            this.Save_Dialog = new System.Windows.Forms.SaveFileDialog();
            this.btt_apply = new System.Windows.Forms.Button();
            this.panel_options = new System.Windows.Forms.Panel();
            this.rad_nope = new System.Windows.Forms.RadioButton();
            this.rad_flow_field = new System.Windows.Forms.RadioButton();
            this.rad_face_detect = new System.Windows.Forms.RadioButton();
            this.rad_framesubtract = new System.Windows.Forms.RadioButton();
            this.txt_steps = new System.Windows.Forms.TextBox();
            this.lbl_steps = new System.Windows.Forms.Label();
            this.lbl_resize_factor = new System.Windows.Forms.Label();
            this.txt_resize_factor = new System.Windows.Forms.TextBox();
            this.lbl_threshold = new System.Windows.Forms.Label();
            this.txt_threshold = new System.Windows.Forms.TextBox();
            this.menuStrip1.SuspendLayout();
            this.context_mnu_sizer.SuspendLayout();
            this.panel_options.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_coords
            // 
            this.lbl_coords.AutoSize = true;
            this.lbl_coords.Location = new System.Drawing.Point(1227, 716);
            this.lbl_coords.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_coords.Name = "lbl_coords";
            this.lbl_coords.Size = new System.Drawing.Size(0, 16);
            this.lbl_coords.TabIndex = 5;
            // 
            // Open_Dialog
            // 
            this.Open_Dialog.FileName = "OpenFile";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_file,
            this.aUTHORToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(333, 28);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnu_file
            // 
            this.mnu_file.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_LoadMovie,
            this.mnu_SaveDataFrameSubtraction,
            this.mnu_SaveDataFaceDetection,
            this.mnu_saveDataOpticalFlow,
            this.writeAVideoToolStripMenuItem});
            this.mnu_file.Name = "mnu_file";
            this.mnu_file.Size = new System.Drawing.Size(44, 24);
            this.mnu_file.Text = "File";
            // 
            // mnu_LoadMovie
            // 
            this.mnu_LoadMovie.Name = "mnu_LoadMovie";
            this.mnu_LoadMovie.Size = new System.Drawing.Size(270, 24);
            this.mnu_LoadMovie.Text = "Load Movie";
            this.mnu_LoadMovie.Click += new System.EventHandler(this.mnu_LoadMovie_Click);
            // 
            // mnu_SaveDataFrameSubtraction
            // 
            this.mnu_SaveDataFrameSubtraction.Name = "mnu_SaveDataFrameSubtraction";
            this.mnu_SaveDataFrameSubtraction.Size = new System.Drawing.Size(270, 24);
            this.mnu_SaveDataFrameSubtraction.Text = "Save Data Frame Subtraction";
            this.mnu_SaveDataFrameSubtraction.Click += new System.EventHandler(this.mnu_SaveDataFrameSubtraction_Click);
            // 
            // mnu_SaveDataFaceDetection
            // 
            this.mnu_SaveDataFaceDetection.Name = "mnu_SaveDataFaceDetection";
            this.mnu_SaveDataFaceDetection.Size = new System.Drawing.Size(270, 24);
            this.mnu_SaveDataFaceDetection.Text = "Save Data Face Detection";
            this.mnu_SaveDataFaceDetection.Click += new System.EventHandler(this.mnu_SaveDataFaceDetection_Click);
            // 
            // mnu_saveDataOpticalFlow
            // 
            this.mnu_saveDataOpticalFlow.Name = "mnu_saveDataOpticalFlow";
            this.mnu_saveDataOpticalFlow.Size = new System.Drawing.Size(270, 24);
            this.mnu_saveDataOpticalFlow.Text = "Save Data Optical Flow";
            this.mnu_saveDataOpticalFlow.Click += new System.EventHandler(this.mnu_saveDataOpticalFlow_Click);
            // 
            // writeAVideoToolStripMenuItem
            // 
            this.writeAVideoToolStripMenuItem.Name = "writeAVideoToolStripMenuItem";
            this.writeAVideoToolStripMenuItem.Size = new System.Drawing.Size(270, 24);
            this.writeAVideoToolStripMenuItem.Text = "Write a Video";
            this.writeAVideoToolStripMenuItem.Click += new System.EventHandler(this.writeAVideoToolStripMenuItem_Click);
            // 
            // aUTHORToolStripMenuItem
            // 
            this.aUTHORToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_info});
            this.aUTHORToolStripMenuItem.Name = "aUTHORToolStripMenuItem";
            this.aUTHORToolStripMenuItem.Size = new System.Drawing.Size(47, 24);
            this.aUTHORToolStripMenuItem.Text = "Info";
            // 
            // mnu_info
            // 
            this.mnu_info.Name = "mnu_info";
            this.mnu_info.Size = new System.Drawing.Size(119, 24);
            this.mnu_info.Text = "About";
            this.mnu_info.Click += new System.EventHandler(this.mnu_info_Click_1);
            // 
            // context_mnu_sizer
            // 
            this.context_mnu_sizer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.doubleSizeToolStripMenuItem,
            this.movieSizeToolStripMenuItem,
            this.movieHalfSizeToolStripMenuItem});
            this.context_mnu_sizer.Name = "context_mnu_sizer";
            this.context_mnu_sizer.Size = new System.Drawing.Size(68, 70);
            this.context_mnu_sizer.Text = "Image Sizing";
            // 
            // doubleSizeToolStripMenuItem
            // 
            this.doubleSizeToolStripMenuItem.Name = "doubleSizeToolStripMenuItem";
            this.doubleSizeToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // movieSizeToolStripMenuItem
            // 
            this.movieSizeToolStripMenuItem.Name = "movieSizeToolStripMenuItem";
            this.movieSizeToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // movieHalfSizeToolStripMenuItem
            // 
            this.movieHalfSizeToolStripMenuItem.Name = "movieHalfSizeToolStripMenuItem";
            this.movieHalfSizeToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // btt_forward
            // 
            this.btt_forward.Location = new System.Drawing.Point(238, 362);
            this.btt_forward.Margin = new System.Windows.Forms.Padding(4);
            this.btt_forward.Name = "btt_forward";
            this.btt_forward.Size = new System.Drawing.Size(89, 27);
            this.btt_forward.TabIndex = 8;
            this.btt_forward.Text = "Forward";
            this.btt_forward.UseVisualStyleBackColor = true;
            this.btt_forward.Click += new System.EventHandler(this.btt_forward_Click);
            // 
            // btt_backward
            // 
            this.btt_backward.Location = new System.Drawing.Point(11, 362);
            this.btt_backward.Margin = new System.Windows.Forms.Padding(4);
            this.btt_backward.Name = "btt_backward";
            this.btt_backward.Size = new System.Drawing.Size(89, 29);
            this.btt_backward.TabIndex = 9;
            this.btt_backward.Text = "Backward";
            this.btt_backward.UseVisualStyleBackColor = true;
            this.btt_backward.Click += new System.EventHandler(this.btt_backward_Click);
            // 
            // lbl_title_fps
            // 
            this.lbl_title_fps.AutoSize = true;
            this.lbl_title_fps.Location = new System.Drawing.Point(13, 34);
            this.lbl_title_fps.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_title_fps.Name = "lbl_title_fps";
            this.lbl_title_fps.Size = new System.Drawing.Size(73, 16);
            this.lbl_title_fps.TabIndex = 10;
            this.lbl_title_fps.Text = "Frame/sec";
            // 
            // txt_fps
            // 
            this.txt_fps.Location = new System.Drawing.Point(16, 54);
            this.txt_fps.Margin = new System.Windows.Forms.Padding(4);
            this.txt_fps.Name = "txt_fps";
            this.txt_fps.Size = new System.Drawing.Size(52, 22);
            this.txt_fps.TabIndex = 11;
            // 
            // txt_frames
            // 
            this.txt_frames.Location = new System.Drawing.Point(16, 101);
            this.txt_frames.Margin = new System.Windows.Forms.Padding(4);
            this.txt_frames.Name = "txt_frames";
            this.txt_frames.Size = new System.Drawing.Size(64, 22);
            this.txt_frames.TabIndex = 13;
            this.txt_frames.Text = "0";
            // 
            // lbl_frames_total
            // 
            this.lbl_frames_total.AutoSize = true;
            this.lbl_frames_total.Location = new System.Drawing.Point(14, 81);
            this.lbl_frames_total.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_frames_total.Name = "lbl_frames_total";
            this.lbl_frames_total.Size = new System.Drawing.Size(54, 16);
            this.lbl_frames_total.TabIndex = 12;
            this.lbl_frames_total.Text = "Frames";
            // 
            // btt_Play
            // 
            this.btt_Play.Location = new System.Drawing.Point(181, 302);
            this.btt_Play.Margin = new System.Windows.Forms.Padding(4);
            this.btt_Play.Name = "btt_Play";
            this.btt_Play.Size = new System.Drawing.Size(131, 37);
            this.btt_Play.TabIndex = 15;
            this.btt_Play.Text = "Play";
            this.btt_Play.UseVisualStyleBackColor = true;
            this.btt_Play.Click += new System.EventHandler(this.btt_Play_Click);
            // 
            // txt_frame_nr
            // 
            this.txt_frame_nr.Location = new System.Drawing.Point(16, 156);
            this.txt_frame_nr.Margin = new System.Windows.Forms.Padding(4);
            this.txt_frame_nr.Name = "txt_frame_nr";
            this.txt_frame_nr.Size = new System.Drawing.Size(64, 22);
            this.txt_frame_nr.TabIndex = 17;
            this.txt_frame_nr.Text = "0";
            // 
            // lbl_frame_nr
            // 
            this.lbl_frame_nr.AutoSize = true;
            this.lbl_frame_nr.Location = new System.Drawing.Point(14, 136);
            this.lbl_frame_nr.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_frame_nr.Name = "lbl_frame_nr";
            this.lbl_frame_nr.Size = new System.Drawing.Size(67, 16);
            this.lbl_frame_nr.TabIndex = 16;
            this.lbl_frame_nr.Text = "Frame Nr.";
            // 
            // scr_movie
            // 
            this.scr_movie.Location = new System.Drawing.Point(13, 395);
            this.scr_movie.Name = "scr_movie";
            this.scr_movie.Size = new System.Drawing.Size(314, 19);
            this.scr_movie.TabIndex = 20;
            this.scr_movie.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scr_movie_Scroll);
            // 
            // btt_apply
            // 
            this.btt_apply.Location = new System.Drawing.Point(181, 229);
            this.btt_apply.Name = "btt_apply";
            this.btt_apply.Size = new System.Drawing.Size(131, 39);
            this.btt_apply.TabIndex = 41;
            this.btt_apply.Text = "Apply Stepwise";
            this.btt_apply.UseVisualStyleBackColor = true;
            this.btt_apply.Click += new System.EventHandler(this.btt_apply_Click);
            // 
            // panel_options
            // 
            this.panel_options.Controls.Add(this.rad_nope);
            this.panel_options.Controls.Add(this.rad_flow_field);
            this.panel_options.Controls.Add(this.rad_face_detect);
            this.panel_options.Controls.Add(this.rad_framesubtract);
            this.panel_options.Location = new System.Drawing.Point(111, 34);
            this.panel_options.Name = "panel_options";
            this.panel_options.Size = new System.Drawing.Size(191, 144);
            this.panel_options.TabIndex = 42;
            // 
            // rad_nope
            // 
            this.rad_nope.AutoSize = true;
            this.rad_nope.Location = new System.Drawing.Point(13, 21);
            this.rad_nope.Name = "rad_nope";
            this.rad_nope.Size = new System.Drawing.Size(104, 20);
            this.rad_nope.TabIndex = 4;
            this.rad_nope.TabStop = true;
            this.rad_nope.Text = "No operation";
            this.rad_nope.UseVisualStyleBackColor = true;
            // 
            // rad_flow_field
            // 
            this.rad_flow_field.AutoSize = true;
            this.rad_flow_field.Location = new System.Drawing.Point(13, 100);
            this.rad_flow_field.Name = "rad_flow_field";
            this.rad_flow_field.Size = new System.Drawing.Size(135, 20);
            this.rad_flow_field.TabIndex = 3;
            this.rad_flow_field.TabStop = true;
            this.rad_flow_field.Text = "Dense optical flow";
            this.rad_flow_field.UseVisualStyleBackColor = true;
            // 
            // rad_face_detect
            // 
            this.rad_face_detect.AutoSize = true;
            this.rad_face_detect.Location = new System.Drawing.Point(13, 73);
            this.rad_face_detect.Name = "rad_face_detect";
            this.rad_face_detect.Size = new System.Drawing.Size(115, 20);
            this.rad_face_detect.TabIndex = 1;
            this.rad_face_detect.TabStop = true;
            this.rad_face_detect.Text = "Face detection";
            this.rad_face_detect.UseVisualStyleBackColor = true;
            // 
            // rad_framesubtract
            // 
            this.rad_framesubtract.AutoSize = true;
            this.rad_framesubtract.Location = new System.Drawing.Point(13, 47);
            this.rad_framesubtract.Name = "rad_framesubtract";
            this.rad_framesubtract.Size = new System.Drawing.Size(133, 20);
            this.rad_framesubtract.TabIndex = 0;
            this.rad_framesubtract.TabStop = true;
            this.rad_framesubtract.Text = "Frame subtraction";
            this.rad_framesubtract.UseVisualStyleBackColor = true;
            // 
            // txt_steps
            // 
            this.txt_steps.Location = new System.Drawing.Point(15, 259);
            this.txt_steps.Name = "txt_steps";
            this.txt_steps.Size = new System.Drawing.Size(65, 22);
            this.txt_steps.TabIndex = 43;
            // 
            // lbl_steps
            // 
            this.lbl_steps.AutoSize = true;
            this.lbl_steps.Location = new System.Drawing.Point(14, 240);
            this.lbl_steps.Name = "lbl_steps";
            this.lbl_steps.Size = new System.Drawing.Size(43, 16);
            this.lbl_steps.TabIndex = 44;
            this.lbl_steps.Text = "Steps";
            // 
            // lbl_resize_factor
            // 
            this.lbl_resize_factor.AutoSize = true;
            this.lbl_resize_factor.Location = new System.Drawing.Point(14, 298);
            this.lbl_resize_factor.Name = "lbl_resize_factor";
            this.lbl_resize_factor.Size = new System.Drawing.Size(94, 16);
            this.lbl_resize_factor.TabIndex = 45;
            this.lbl_resize_factor.Text = "Divide Size by";
            // 
            // txt_resize_factor
            // 
            this.txt_resize_factor.Location = new System.Drawing.Point(16, 317);
            this.txt_resize_factor.Name = "txt_resize_factor";
            this.txt_resize_factor.Size = new System.Drawing.Size(65, 22);
            this.txt_resize_factor.TabIndex = 46;
            this.txt_resize_factor.Text = "2";
            this.txt_resize_factor.TextChanged += new System.EventHandler(this.txt_resize_factor_TextChanged);
            // 
            // lbl_threshold
            // 
            this.lbl_threshold.AutoSize = true;
            this.lbl_threshold.Location = new System.Drawing.Point(14, 192);
            this.lbl_threshold.Name = "lbl_threshold";
            this.lbl_threshold.Size = new System.Drawing.Size(192, 16);
            this.lbl_threshold.TabIndex = 47;
            this.lbl_threshold.Text = "Threshold for frame subtraction";
            // 
            // txt_threshold
            // 
            this.txt_threshold.Location = new System.Drawing.Point(16, 211);
            this.txt_threshold.Name = "txt_threshold";
            this.txt_threshold.Size = new System.Drawing.Size(51, 22);
            this.txt_threshold.TabIndex = 48;
            this.txt_threshold.Text = "100";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(333, 429);
            this.Controls.Add(this.txt_threshold);
            this.Controls.Add(this.lbl_threshold);
            this.Controls.Add(this.txt_resize_factor);
            this.Controls.Add(this.lbl_resize_factor);
            this.Controls.Add(this.lbl_steps);
            this.Controls.Add(this.txt_steps);
            this.Controls.Add(this.panel_options);
            this.Controls.Add(this.btt_apply);
            this.Controls.Add(this.scr_movie);
            this.Controls.Add(this.txt_frame_nr);
            this.Controls.Add(this.lbl_frame_nr);
            this.Controls.Add(this.btt_Play);
            this.Controls.Add(this.txt_frames);
            this.Controls.Add(this.lbl_frames_total);
            this.Controls.Add(this.txt_fps);
            this.Controls.Add(this.lbl_title_fps);
            this.Controls.Add(this.btt_backward);
            this.Controls.Add(this.btt_forward);
            this.Controls.Add(this.lbl_coords);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Form1";
            this.Opacity = 0.99D;
            this.Text = "SpeechAnalyzer Emgu CV (2016/2017)";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.context_mnu_sizer.ResumeLayout(false);
            this.panel_options.ResumeLayout(false);
            this.panel_options.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lbl_coords;

        private OpenFileDialog Open_Dialog;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mnu_file;
        private ToolStripMenuItem mnu_LoadMovie;
        private Button btt_forward;
        private Button btt_backward;
        private Label lbl_title_fps;
        private TextBox txt_fps;
        private TextBox txt_frames;
        private Label lbl_frames_total;
        private Button btt_Play;
        private TextBox txt_frame_nr;
        private Label lbl_frame_nr;

        private ContextMenuStrip context_mnu_sizer;
        private ToolStripMenuItem doubleSizeToolStripMenuItem;
        private ToolStripMenuItem movieSizeToolStripMenuItem;
        private ToolStripMenuItem movieHalfSizeToolStripMenuItem;
        private HScrollBar scr_movie;
        private ToolStripMenuItem aUTHORToolStripMenuItem;
        private ToolStripMenuItem mnu_info;
        private SaveFileDialog Save_Dialog;
        private Button btt_apply;
        private Panel panel_options;
        private RadioButton rad_framesubtract;
        private RadioButton rad_flow_field;
        private RadioButton rad_face_detect;
        private TextBox txt_steps;
        private Label lbl_steps;
        private Label lbl_resize_factor;
        private TextBox txt_resize_factor;
        private ToolStripMenuItem mnu_SaveDataFrameSubtraction;
        private ToolStripMenuItem mnu_SaveDataFaceDetection;
        private ToolStripMenuItem mnu_saveDataOpticalFlow;
        private ToolStripMenuItem writeAVideoToolStripMenuItem;


        RadioButton rad_nope;
        Label lbl_threshold;
        TextBox txt_threshold;
    }
}
