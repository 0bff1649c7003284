/*
 * Lets a user type a number for each named auto-fill parameter in a grid, and turns each
 * parameter's min and max formulas into numbers from that input. The form keeps the parameter list
 * it was given and binds the items with a non-empty Key to the grid on Load. Each finished edit of
 * the value column is formatted, put in place of the parameter's Key inside its formulas, and
 * evaluated with IronPython. The confirming button accepts only when every shown parameter has a
 * value. A close with an OK result then raises UpdateParams carrying that same list, edits
 * included.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELMETRO.UI.Event;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using System.ComponentModel;
using BELMETRO.BLL;
using BELMETRO.Model;
using BELMETRO.Common;
using DevComponents.DotNetBar;
namespace BELMETRO.UI.Project
{
    public class InputAutoFillParam : StandardForm
    {
        /// <summary>
        /// One parameter row. Key names it and is also the text replaced inside its formulas, and
        /// Value holds the input. MinValue and MaxValue first hold a formula and, once the form
        /// evaluates this parameter, the evaluated number. Position, MainKey, CellArea and
        /// ParasArea are carried along but hidden in the grid.
        /// </summary>
        [Serializable]
        public class AutoFillParams : ICloneable
        {
            string key;
            /// <summary>
            /// 参数名称
            /// </summary>
            public string Key
            {
                get { return key; }
                set { key = value; }
            }
            string value1;
            /// <summary>
            /// 输入值
            /// </summary>
            public string Value
            {
                get { return value1; }
                set { value1 = value; }
            }

            List<string> position;
            /// <summary>
            /// 表格位置列表
            /// </summary>
            public List<string> Position
            {
                get { return position; }
                set { position = value; }
            }
            string maxValue;
            /// <summary>
            /// 最大值
            /// </summary>
            public string MaxValue
            {
                get { return maxValue; }
                set { maxValue = value; }
            }
            string minValue;
            /// <summary>
            /// 最小值
            /// </summary>
            public string MinValue
            {
                get { return minValue; }
                set { minValue = value; }
            }
            private string mainKey;
            /// <summary>
            /// 主参数
            /// </summary>
            public string MainKey
            {
                get { return mainKey; }
                set { mainKey = value; }
            }
            /// <summary>
            /// 表格区域列表
            /// </summary>
            private List<string> cellArea;

            public List<string> CellArea
            {
                get { return cellArea; }
                set { cellArea = value; }
            }
            /// <summary>
            /// 参数区域
            /// </summary>
            private string parasArea;

            public string ParasArea
            {
                get { return parasArea; }
                set { parasArea = value; }
            }

            /// <summary>
            /// Shallow copy: MemberwiseClone copies the list references, so the copy and the
            /// original share Position and CellArea, and entries added to one show in the other.
            /// </summary>
            public object Clone()
            {
                return MemberwiseClone();
            }
            /// <summary>
            /// Unlike Clone, gives the copy its own Position and CellArea lists holding the same
            /// strings, so changing one object's lists leaves the other's alone; null lists stay
            /// null.
            /// </summary>
            public AutoFillParams Clone2()
            {
                AutoFillParams copy = (AutoFillParams)MemberwiseClone();
                copy.position = position == null ? null : new List<string>(position);
                copy.cellArea = cellArea == null ? null : new List<string>(cellArea);
                return copy;
            }
        }
        /// <summary>
        /// 表头参数
        /// </summary>
        private InputAutoFillParam.AutoFillParams max;
        /// <summary>
        /// 更新参数
        /// </summary>
        public event UpdateAutoParamsEventHandler UpdateParams;
        /// <summary>
        /// 上一条数据的最大值
        /// </summary>
        private string MaxValue;
        /// <summary>
        /// 上一条数据的最小值
        /// </summary>
        private string MinValue;
        /// <summary>
        /// 参数列表
        /// </summary>
        List<InputAutoFillParam.AutoFillParams> ParamList;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Column 0 (Key) is read-only; only edits that end in column 1 (Value) are processed, so
        /// text typed into the MinValue or MaxValue columns is kept as typed.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewX1;
        /// <summary>
        /// Confirming button: CellEndEdit disables it after an input that is not a number and
        /// enables it again after a valid one.
        /// </summary>
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// Closes without setting DialogResult to OK, so FormClosing does not raise UpdateParams.
        /// </summary>
        private System.Windows.Forms.Button button1;
        public InputAutoFillParam()
        {
            InitializeComponent();
            ParamList = new List<AutoFillParams>();

        }
        /// <summary>
        /// 传参数列表的构造函数
        /// </summary>
        /// <param name="fParams"></param>
        public InputAutoFillParam(List<InputAutoFillParam.AutoFillParams> fParams)
        {
            InitializeComponent();
            ParamList = new List<AutoFillParams>();
            // The caller's list replaces the empty one just created, so values and results written
            // during editing land in the caller's objects. fParams must not be null, since
            // SetDataGridView calls FindAll on it.
            this.ParamList = fParams;
        }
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
        /// <summary>
        /// 执行表达式
        /// </summary>
        /// <param name="expr">表达式</param>
        /// <returns>计算结果</returns>
        public float ExectueString(string expr)
        {
            try
            {
                // A null or empty formula counts as "0", so its result is 0 rather than -999.
                if (string.IsNullOrEmpty(expr))
                    expr = "0";
                // Only digits, whitespace, the dot, parentheses and + - * / % reach the engine. A
                // formula still holding a name, such as another parameter's Key that was not
                // replaced, returns -999 here.
                if (!IsArithmeticExpression(expr))
                    return (-999);
                // A new engine per call means nothing defined in one evaluation is visible to the
                // next.
                ScriptEngine pythonEngine = Python.CreateEngine();
                // Executing an expression yields its value; for "2.000+1" the result 3.0 becomes
                // the string "3" and StrToFloat returns 3.
                string result = pythonEngine.Execute(expr).ToString();
                return StrToFloat(result);
            }
            catch (Exception)
            {
                // Syntax or evaluation errors, such as "(1" or "1/0", also give -999, which
                // callers store as the text "-999".
                return (-999);
            }
        }
        /// <summary>
        /// 判断表达式是否只包含数字、小数点、空白、括号和算术运算符
        /// </summary>
        private static bool IsArithmeticExpression(string expr)
        {
            // Checks single characters, not structure, so "(1" passes here and fails in the engine
            // instead.
            foreach (char c in expr)
            {
                if ((c >= '0' && c <= '9') || char.IsWhiteSpace(c) || "+-*/%().".IndexOf(c) >= 0)
                    continue;
                return false;
            }
            return true;
        }
        /// <summary>
        /// 将任意类型转换成浮点型
        /// </summary>
        /// <param name="floatString">可以转换成float的数据</param>
        /// <returns></returns>
        public static float StrToFloat(object floatString)
        {
            // null and any text float.TryParse rejects both return 0.
            if (floatString != null)
            {
                float single;
                if (float.TryParse(floatString.ToString(), out single))
                {
                    return single;
                }
                

                return 0;
            }
            return 0;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                DataGridViewRow dataGridViewRow = this.dataGridViewX1.Rows[e.RowIndex];
                string value = Convert.ToString(dataGridViewRow.Cells[1].Value);
                float f = 0f;
                // A number is rewritten with three decimals, e.g. "2" becomes "2.000"; this text
                // is both stored in Value and substituted into the formulas.
                if (float.TryParse(value, out f))
                    value = f.ToString("0.000");
                // Fails only when the first parse did; the cell is then cleared and confirming
                // stays disabled until a valid number is entered.
                if (!(float.TryParse(value, out f)))
                {
                    TBMessage.Waring("请输入一个数字");
                    dataGridViewRow.Cells[1].Value = "";
                    this.button2.Enabled = false;
                }
                else
                {
                    this.button2.Enabled = true;
                    // The Key serves both to find the parameter and as the text that
                    // string.Replace swaps for the value, every occurrence of it.
                    string str = dataGridViewRow.Cells[0].Value.ToString();
                    // The MinValue and MaxValue fields hold the unevaluated formulas of the
                    // parameter evaluated last; both are empty before the first evaluation, which
                    // takes the outer else branch.
                    if (!string.IsNullOrEmpty(MinValue) || !string.IsNullOrEmpty(MaxValue))
                    {
                        // The same parameter is edited again, so its formulas come from the
                        // fields, because max.MinValue and max.MaxValue already hold numbers.
                        // Example: min formula "A+1" with A = 2 gives "3"; editing A to 5 turns
                        // the kept "A+1" into "5.000+1", giving "6".
                        if (max != null && max.Key == str)
                        {
                            if (max == null) max = ParamList.Find(T => T.Key == str);
                            if (max != null && max.Key != str) max = ParamList.Find(T => T.Key == str);
                            if (max == null)
                                return;
                            max.Value = value;
                            string m_CloneSting = MinValue.Clone() as string;
                            m_CloneSting = m_CloneSting.Replace(str, value);
                            max.MinValue = ExectueString(m_CloneSting).ToString();
                            string X_CloneSting = MaxValue.Clone() as string;
                            X_CloneSting = X_CloneSting.Replace(str, value);
                            max.MaxValue = ExectueString(X_CloneSting).ToString();
                        }
                        else
                        {
                            // A different parameter: it is looked up by Key, and Formulas supplies
                            // its unevaluated pair, which also becomes the new content of the
                            // fields.
                            if (max == null) max = ParamList.Find(T => T.Key == str);
                            if (max != null && max.Key != str) max = ParamList.Find(T => T.Key == str);
                            if (max != null)
                            {
                                max.Value = value;
                                // This parameter's own formulas, as they were before its first
                                // evaluation, so a later edit of it evaluates them again.
                                MinValue = Formulas(max)[0];
                                string m = MinValue.Replace(str, value);
                                max.MinValue = ExectueString(m).ToString();
                                MaxValue = Formulas(max)[1];
                                string x = MaxValue.Replace(str, value);
                                max.MaxValue = ExectueString(x).ToString();
                            }
                        }
                    }
                    else
                    {
                        // First evaluation: Formulas records this parameter's formulas before
                        // max.MinValue and max.MaxValue are overwritten with numbers.
                        if (max == null) max = ParamList.Find(T => T.Key == str);
                        if (max != null && max.Key != str) max = ParamList.Find(T => T.Key == str);
                        if (max != null)
                        {
                            max.Value = value;
                            MinValue = Formulas(max)[0];
                            string m = max.MinValue.Replace(str, value);
                            max.MinValue = ExectueString(m).ToString();
                            MaxValue = Formulas(max)[1];
                            string x = max.MaxValue.Replace(str, value);
                            max.MaxValue = ExectueString(x).ToString();
                        }
                    }
                }
            }
        }
        /// <summary>Each parameter's min/max formulas as they were before its first evaluation.</summary>
        private readonly Dictionary<string, string[]> formulas = new Dictionary<string, string[]>();

        /// <summary>
        /// The first call for a Key stores that parameter's current MinValue and MaxValue; later
        /// calls return the stored pair even after the properties hold numbers. Parameters with
        /// equal Keys share one pair.
        /// </summary>
        private string[] Formulas(AutoFillParams param)
        {
            if (!formulas.ContainsKey(param.Key))
                formulas[param.Key] = new[] { param.MinValue, param.MaxValue };
            return formulas[param.Key];
        }

        /// <summary>
        /// 窗体加载初始化表格数据显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputAutoFillParam_Load(object sender, EventArgs e)
        {
            // The grid is built on Load, after a constructor has set ParamList.
            SetDataGridView();
        }
        /// <summary>
        /// 初始化表格
        /// </summary>
        private void SetDataGridView()
        {
            // Unbinding and removing columns first means a rebuild does not keep columns from an
            // earlier binding.
            this.dataGridViewX1.DataSource = null;
            this.dataGridViewX1.Columns.Clear();
            // Parameters with an empty Key are neither shown nor edited. The list is new, but its
            // items are the ParamList objects, so grid edits reach ParamList. A BindingList, as Mono
            // makes every column bound to a plain list read-only.
            BindingList<InputAutoFillParam.AutoFillParams> list = new BindingList<AutoFillParams>(ParamList.FindAll(T => T.Key != ""));
            this.dataGridViewX1.DataSource = list;
            this.dataGridViewX1.Columns[0].HeaderText = "参数名称";
            this.dataGridViewX1.Columns[0].ReadOnly = true;
            this.dataGridViewX1.Columns[0].Width = 100;
            this.dataGridViewX1.Columns[1].HeaderText = "输入值";
            this.dataGridViewX1.Columns[1].Width = 100;
            // The columns follow the properties (Key, Value, Position, MaxValue, MinValue, ...): by name.
            this.dataGridViewX1.Columns["MinValue"].HeaderText = "最小值";
            this.dataGridViewX1.Columns["MinValue"].Width = 100;
            this.dataGridViewX1.Columns["MaxValue"].HeaderText = "最大值";
            this.dataGridViewX1.Columns["MaxValue"].Width = 100;
            // A column is hidden only if the binding created it.
            foreach (string hidden in new[] { "Position", "MainKey", "CellArea", "ParasArea" })
                if (this.dataGridViewX1.Columns.Contains(hidden))
                    this.dataGridViewX1.Columns[hidden].Visible = false;
        }
        /// <summary>
        /// 执行数据修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Only non-empty Keys are checked, matching the rows shown; a rejected input leaves an
            // empty Value, which blocks confirmation.
            if (ParamList.Exists(T => T.Value == "" && T.Key != ""))
            {
                TBMessage.Waring("尚有参数未输入");
            }
            else
            {
                // Setting DialogResult on a modal form closes it, which runs FormClosing with OK.
                DialogResult = DialogResult.OK;
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 窗口确认关闭时触发参数更新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputAutoFillParam_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other closes, such as the cancel button or the window's close box, publish nothing.
            if (DialogResult == DialogResult.OK)
            {
                // The event gets ParamList itself, including items with an empty Key that the grid
                // never showed.
                UpdateAutoParams ue = new UpdateAutoParams(ParamList);
                if (UpdateParams != null)
                {
                    // Subscribers receive the same objects edited here, not copies.
                    UpdateParams(this, ue);
                }
            }
        }
        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputAutoFillParam));
            this.dataGridViewX1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewX1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewX1
            // 
            this.dataGridViewX1.AllowUserToAddRows = false;
            this.dataGridViewX1.AllowUserToDeleteRows = false;
            this.dataGridViewX1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewX1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font(C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBT9XI98WuRU6ZcQRP+lVGRSuu/qDZJfY9bBDwcF4TE="), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewX1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewX1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewX1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dataGridViewX1.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewX1.Name = C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBTQx9CqJs8BpOUXYw+f96LVRhUcwulQfsYdjtxj9AI=");
            this.dataGridViewX1.RowTemplate.Height = 23;
            this.dataGridViewX1.Size = new System.Drawing.Size(444, 159);
            this.dataGridViewX1.TabIndex = 0;
            this.dataGridViewX1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(345, 169);
            this.button1.Name = C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBTZBC9GGRFxt3ZkYxZKGg==");
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBTSNRttl82o0nEDFVivCA==");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(264, 169);
            this.button2.Name = C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBTGD5WSPftnF2KlS8WpiQ==");
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBTFfcfZj2H6i2REo/tJrg==");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // InputAutoFillParam
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(444, 204);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.dataGridViewX1);
            this.Font = new System.Drawing.Font(C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBTuXgxx4e1wbkR3FUkyUA=="), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBTDp3cW2hhqH4kQXgmgnA=="))));
            this.Name = C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBT06/T+fY9e75MTbXcY9Q==");
            this.ShowIcon = true;
            this.Text = C5BD1.c50CrQmICsBTBEw1s5J5d82s("TBTlxLC1Jc30XoSK6LoVRQ==");
            this.Load += new System.EventHandler(this.InputAutoFillParam_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InputAutoFillParam_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewX1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion        
    }
}
