namespace ObroVik.AddIns.xlFormulaEditor {
    using System.Windows.Forms;
    
    
    public partial class EditorControl {

        private System.ComponentModel.IContainer components;

        private void InitializeComponent() {
            webView2control = new Microsoft.Web.WebView2.WinForms.WebView2();
            ((System.ComponentModel.ISupportInitialize)(webView2control)).BeginInit();
            SuspendLayout();
            // 
            // webView2control
            // 
            webView2control.AllowExternalDrop = true;
            webView2control.CreationProperties = null;
            webView2control.DefaultBackgroundColor = System.Drawing.Color.White;
            webView2control.Dock = DockStyle.Fill;
            webView2control.Location = new System.Drawing.Point(0, 0);
            webView2control.Margin = new Padding(5);
            webView2control.Name = "webView2control";
            webView2control.Size = new System.Drawing.Size(518, 656);
            webView2control.TabIndex = 3;
            webView2control.ZoomFactor = 1D;
            // 
            // EditorControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(webView2control);
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            Margin = new Padding(5);
            Name = "EditorControl";
            Size = new System.Drawing.Size(518, 656);
            Load += onLoad;
            ((System.ComponentModel.ISupportInitialize)(webView2control)).EndInit();
            ResumeLayout(false);
        }

        internal Microsoft.Web.WebView2.WinForms.WebView2 webView2control;
    }
}
