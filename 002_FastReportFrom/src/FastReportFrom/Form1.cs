/*
 * Main window with two buttons that both build the same nested JSON sample data and open either
 * the report designer or the preview window over it. Each handler builds two top-level arrays,
 * params and params2, whose rows carry further arrays in results2 and results3. Each passes the
 * empty template, so the report starts blank. The data object must be set on the new form before
 * it is shown, because PreviewForm reads it in its Load handler.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;

namespace FastReportFrom
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 空模板:示例数据不带模板,设计和预览都从空白报表开始
        /// </summary>
        const string EmptyTemplate = "{\"params\":[{\"reportTemplateDate\":{\"reportTemplate\":{\"printer\":\"\",\"reportTemplate\":\"\",\"templateID\":\"\"}}}]}";

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the data from the innermost arrays outward, since each nested array must exist
        /// before the row that holds it is added.
        /// </summary>
        private void btnDesign_Click(object sender, EventArgs e)
        {
            JObject inParams = new JObject();
            JArray dataAry = new JArray();
            //主表
            dataAry.Add(new JObject{
                    {"test2","value1"},
                    {"data2",100 },
                    {"reportFileXML2","" }
                });
            dataAry.Add(new JObject{
                    {"test2","value2"},
                    {"data2",88 },
                    {"reportFileXML2","" }
                });
            //主表子表
            JArray dataSubAry1 = new JArray();
            dataSubAry1.Add(new JObject{
                    {"test","value1"},
                    {"data",100 },
                    {"reportFileXML","" }
                });
            // Only this second row carries results2, so the two rows of params do not share the
            // same keys.
            dataSubAry1.Add(new JObject{
                    {"test","value2"},
                    {"data",88 },
                    {"reportFileXML","" },
                    {"results2",dataAry }
                });
            //主表主表子表2级子表
            JArray dataSubAry2 = new JArray();
            dataSubAry2.Add(new JObject{
                    {"test5","value1"},
                    {"data6",100 },
                    {"reportFileXML2","" }
                });
            // This row has data7 where the row above has data6, so the rows of this nested array
            // also differ in shape.
            dataSubAry2.Add(new JObject{
                    {"test5","value2"},
                    {"data7",88 },
                    {"reportFileXML2","" }
                });
            //主表下一级子表
            JArray dataSubAryG = new JArray();
            dataSubAryG.Add(new JObject{
                    {"test3","value1"},
                    {"data3",100 },
                    {"reportFileXML3","" }
                });
            dataSubAryG.Add(new JObject{
                    {"test3","value2"},
                    {"data3",88 },
                    {"reportFileXML3","" },
                    {"results3",dataSubAry2 }
                });
            // Each top-level property becomes one table when PrintPrepare turns the object into a
            // DataSet, so this sample yields the tables params and params2.
            inParams.Add("params", dataSubAry1);
            inParams.Add("params2", dataSubAryG);
            // The sample is the designer's data; the template starts empty.
            DesignForm dg = new DesignForm(EmptyTemplate);
            // Set after construction and before Show, because the constructor only takes the
            // template.
            dg.dataResultObj = inParams;
            dg.Show();
        }

        /// <summary>
        /// Repeats the designer's sample data exactly, so the preview shows the same rows the
        /// designer was given.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            JObject inParams = new JObject();
            JArray dataAry = new JArray();
            //主表
            dataAry.Add(new JObject{
                    {"test2","value1"},
                    {"data2",100 },
                    {"reportFileXML2","" }
                });
            dataAry.Add(new JObject{
                    {"test2","value2"},
                    {"data2",88 },
                    {"reportFileXML2","" }
                });
            //主表子表
            JArray dataSubAry1 = new JArray();
            dataSubAry1.Add(new JObject{
                    {"test","value1"},
                    {"data",100 },
                    {"reportFileXML","" }
                });
            dataSubAry1.Add(new JObject{
                    {"test","value2"},
                    {"data",88 },
                    {"reportFileXML","" },
                    {"results2",dataAry }
                });
            //主表主表子表2级子表
            JArray dataSubAry2 = new JArray();
            dataSubAry2.Add(new JObject{
                    {"test5","value1"},
                    {"data6",100 },
                    {"reportFileXML2","" }
                });
            dataSubAry2.Add(new JObject{
                    {"test5","value2"},
                    {"data7",88 },
                    {"reportFileXML2","" }
                });
            //主表下一级子表
            JArray dataSubAryG = new JArray();
            dataSubAryG.Add(new JObject{
                    {"test3","value1"},
                    {"data3",100 },
                    {"reportFileXML3","" }
                });
            dataSubAryG.Add(new JObject{
                    {"test3","value2"},
                    {"data3",88 },
                    {"reportFileXML3","" },
                    {"results3",dataSubAry2 }
                });
            inParams.Add("params", dataSubAry1);
            inParams.Add("params2", dataSubAryG);
            PreviewForm pf = new PreviewForm(EmptyTemplate);
            // Must be set before Show: PreviewForm_Load passes it to PrintPrepare, and a null
            // value gives an empty DataSet.
            pf.dataResultObj = inParams;
            pf.Show();
        }
    }
}
