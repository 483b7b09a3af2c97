namespace ObroVik.AddIns.xlFormulaEditor {

    using System;
    using System.Windows.Forms;
    using Microsoft.Web.WebView2.WinForms;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Microsoft.Web.WebView2.Core;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.xlFormulaEditor.Localization;
    
    public partial class EditorControl : UserControl {
        
        private int index = 0;

        private int dpi = -1;   //-1 is not defined

        [System.ComponentModel.Browsable(false)]
        public int DPI {
            get {
                if (dpi == -1)
                    return Convert.ToInt32(DPIUtils.DPI);
                return dpi;
            }
            set
            {
                if (dpi == value)
                    return;
                dpi = value;
            }
        }

        private string webView2EnvFolder = null;

        private bool compactView = false;
        
        private string editorText = null;

        internal string Error { get; private set; }

        internal event EventHandler EditorInit;
        internal event Action<object, bool?> EditorTextChanged;
        internal event EventHandler EditorGotFocus;
        internal event EventHandler EditorEscape;
        internal bool CompactView
        {
            get
            {
                return compactView;
            }
            set
            {
                if (compactView != value)
                {
                    compactView = value;
                    this.SetCompactView(compactView);
                }
            }
        }

        public EditorControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            webView2control.Stop();
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            if(index >= 2 && System.IO.Directory.Exists(webView2EnvFolder))
            {
                try
                {
                    System.IO.Directory.Delete(webView2EnvFolder);
                }
                catch (Exception)
                {
                }
            }
        }

        public EditorControl(int index) {
            this.index = index;
            webView2EnvFolder = Utils.GetTempFolder(new string[] { "Ixnenex", strings.ProductNameShort, $"{index}.webView2" });
            InitializeComponent();
        }

        private void onLoad(object sender, EventArgs e) {
            Error = null;
            webView2control.WebMessageReceived += OnWebView2MessageReceived;
            initWebView();
        }

        private void OnWebView2MessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {                        
            if (!string.IsNullOrEmpty(e.WebMessageAsJson))
            {
                var data = JObject.Parse(e.WebMessageAsJson);
                var msg = data["msg"];
                var message = msg != null ? msg.Value<string>() : "";
                if (message == "onInit")
                {
                    EditorInit?.Invoke(this, null);
                }
                else if(message == "onTextChanged")
                {
                    var changed = data["changed"];
                    EditorTextChanged?.Invoke(this, changed != null ? changed.Value<bool>() : (bool?)null);
                }
                else if (message == "onGotFocus")
                {
                    EditorGotFocus?.Invoke(this, null);
                }
                else if (message == "onSetFocus")
                {
                    Focus();
                }
                else if (message == "onEscape")
                {
                    EditorEscape?.Invoke(this, null);
                }
            }
        }

        private async void initWebView()
        {
            webView2control.CoreWebView2InitializationCompleted += OnWebView2CoreWebView2InitializationCompleted;
            try
            {
                var environment = await CoreWebView2Environment.CreateAsync(null, webView2EnvFolder);
                await webView2control.EnsureCoreWebView2Async(environment);
            }
            catch (Exception ex)
            {
                ObroVik.AddIns.Common.Logger.Instance.AddException("EditorControl.initWebView", ex);
                if(ex.HResult == -2146233088) //0x80131500
                {
                    Error = messages.msgWebView2RuntimeNotFound;
                }
                else
                {
                    Error = messages.msgSomethingWentWrong;
                }
            }
        }
        
        private void OnWebView2CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            string htmlFolder = null;
            htmlFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            htmlFolder = System.IO.Path.Combine(htmlFolder, "Formula Editor", "Monaco");
            webView2control.Source = new Uri(System.IO.Path.Combine(htmlFolder, "index.html"));
        }

        internal async void SetFormula(string formula)
        {
            if (formula.Length > 0 && !formula.StartsWith("="))
            {
                double sv = 0;
                if (double.TryParse(formula, out sv))
                {
                    formula = "=" + formula;
                }
                else
                {
                    formula = "=\"" + formula + "\"";
                }
            }
            var json = new JObject();
            json["value"] = formula ?? "";
            await webView2control.ExecuteScriptAsync($"editorService.setFormula({json.ToString()})");
        }

        internal async void SetTitle(string cellAddress)
        {
            await webView2control.ExecuteScriptAsync($"editorService.setTitle('{cellAddress?.Replace("'", "\\'")}')"); 
        }

        internal async void SetReference(string addr)
        {
            await webView2control.ExecuteScriptAsync($"editorService.setReference('{addr.Replace("'", "\\'")}')");
        }

        internal async void UpdateSettings(bool compactView, int operatorMode)
        {
            await webView2control.ExecuteScriptAsync($"editorService.operatorMode={operatorMode}; " +
                $"editorService.compactView={Convert.ToInt32(compactView)}");
        }

        internal async void SetCompactView(bool value)
        {
            await webView2control.ExecuteScriptAsync($"editorService.compactView={Convert.ToInt32(value)}");
        }

        internal async void ResetTextChanged()
        {
            await webView2control.ExecuteScriptAsync("editorService.textChanged=false");
        }

        internal async void SetNames(JObject names)
        {
            await webView2control.ExecuteScriptAsync($"editorService.setNames({names.ToString()})");
        }

        internal async System.Threading.Tasks.Task<string> GetFormula()
        {
            return await webView2control.ExecuteScriptAsync("editorService.getFormula()");
        }

        internal void GetFormula(Action<string> callback)
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());

            this.GetFormula().ContinueWith(taskResult => {
                var json = JObject.Parse(taskResult.Result);
                var value = json["value"].Value<string>();
                if (callback != null) {
                    callback(value);
                }
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        public string GetEditorText(bool query = true)
        {
            if (query)
            {
                this.GetFormula(formula => {
                    this.editorText = formula;
                });
                return null;
            }
            else
            {
                return this.editorText;
            }
        }

        internal async void Format()
        {
            await webView2control.ExecuteScriptAsync("editorService.format()");
        }
    }
}
