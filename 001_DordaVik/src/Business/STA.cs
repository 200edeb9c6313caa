/*
 * Drives the modal dialogs of an insurance billing workflow and turns each user choice into a
 * status code and a JSON or text result. Each public entry takes one object that must be an object
 * array: the method reads its inputs from the array's later slots and writes 0 (success) or -1
 * (failure or cancel) to slot 0, with the payload in slot 1, 2 or 3 depending on the method.
 * Patient data is shared through the static Global.pat. ReadCard fills its card and certificate
 * fields, and showPatInfo and the two registration methods read them back. Dialogs are parented to
 * the window found by the name "prBrowser", and the last five methods open their tool forms and
 * report any exception in a message box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Entity;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    class STA
    {
        private CenterBusiness cBus = new CenterBusiness();
        private HisMainBusiness hBus = new HisMainBusiness();
        /// <summary>
        /// Diagnosis source for both registration methods. Its getPatDiagnoses returns nonzero on
        /// failure and hands back the diagnosis JSON through its out string on success.
        /// </summary>
        private HisIrisServices hIS = new HisIrisServices();
        private MIIrisServices mIS = new MIIrisServices();
        /// <summary>
        /// showPatInfo declares a local InvokeHelper with the same name, so this field is not the
        /// one that method calls.
        /// </summary>
        private InvokeHelper invoker = new InvokeHelper();
        private XmlHelper xmler = new XmlHelper();
        /// <summary>
        /// Its signature matches CallBack below, which takes one message string.
        /// </summary>
        public delegate void callBack(string errMsg);
        /// <summary>
        /// Lets the cashier pick a card business type and then reads the card through
        /// InvokeComCenter. On success it fills Global.pat and sets slot 0 to 0 with the raw
        /// response in slot 1. On cancel or failure slot 0 is -1 and slot 1 holds the reason.
        /// </summary>
        [STAThread]
        public void ReadCard(object o)
        {
            string errMsg = "";
            ChooseCard cc = new ChooseCard();
            try
            {
                // The handle becomes the owner of the modal dialog, so the dialog stays over that
                // window and not over whatever window has focus.
                IntPtr browserHandle = WinApi.GetWindowsHandle("prBrowser");
                DialogResult chooseResul = cc.ShowDialog(new WindowWrapper(browserHandle));
                if (chooseResul == DialogResult.OK)
                {
                    // The business type is stored before the card call, so it is in Global.pat by
                    // the time the card service runs.
                    Global.pat.card.ecBizType = cc.businessType;
                }
                else
                {
                    ((object[])o)[0] = -1;
                    ((object[])o)[1] = "收款员取消结算！";
                    // Returning here means that a cancelled choice never reaches the card service.
                    return;
                }
                // The request JSON goes in by ref. A nonzero return from Business counts as
                // failure, and errMsg then holds the text that is copied to slot 1.
                InvokeComCenter comCenter = new InvokeComCenter();
                JObject cardInput = new JObject();
                cardInput.Add("akb020", "H65010200152");
                cardInput.Add("psnNo", "111111");
                string input = cardInput.ToString();
                // On the success path the code reads errMsg as the response body, so errMsg
                // carries the service output as well as error text.
                if (comCenter.Business("1401", ref input, ref errMsg) != 0)
                {
                    ((object[])o)[0] = -1;
                    ((object[])o)[1] = errMsg;
                }
                else
                {
                    // JObject.Parse throws on non-JSON text. The catch below then turns that into
                    // a -1 result.
                    Resp1101 resp = JsonHelper.getOutput<Resp1101>(JObject.Parse(errMsg));
                    // These Global.pat fields are the ones read later. mdtrtcertType and
                    // mdtrtcertNO are stamped into the insurance selection and the registration
                    // payloads, and insuplc_admdvs goes into inpatient registration.
                    Global.pat.card.NO = resp.data.cardNo;
                    Global.pat.card.SN = resp.data.cardSn;
                    Global.pat.mdtrtcertType = resp.data.mdtrtCertType;
                    Global.pat.mdtrtcertNO = resp.data.mdtrtCertNo;
                    Global.pat.certNO = resp.data.certNo;
                    Global.pat.certType = resp.data.psnCertType;
                    Global.pat.name = resp.data.psnName;
                    Global.pat.insuplc_admdvs = resp.data.insuplcAdmdvs;
                    ((object[])o)[0] = 0;
                    ((object[])o)[1] = errMsg;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are wrapped into a JSON reply by setIrisReturnValue. A cancel puts
                // plain text in slot 1 instead, so callers get a different format in each case.
                errMsg = JsonHelper.setIrisReturnValue(-1, "门诊结算异常：" + ex.Message).ToString();
                ((object[])o)[0] = -1;
                ((object[])o)[1] = errMsg;
            }
        }

        /// <summary>
        /// Shows its message in a message box. The five tool-form methods at the end use it as
        /// their error path.
        /// </summary>
        public void CallBack(string errMsg)
        {
            MessageBox.Show(errMsg);
        }

        /// <summary>
        /// Converts the patient info in slot 1 through the insurance service, shows it for
        /// selection, and writes the enriched JSON to slot 2 with the status in slot 0. Everything
        /// before the try, including parsing, the service call and building the form, is not caught
        /// here and propagates to the caller.
        /// </summary>
        [STAThread]
        public void showPatInfo(object o)
        {
            string errMsg = "";
            // Slot 1 must hold a JSON object with an "output" member. getDestValue gives that
            // member as text, which is parsed again into its own object.
            JObject pio = JObject.Parse(((object[])o)[1].ToString());
            JObject output = JObject.Parse(JsonHelper.getDestValue(pio, "output"));
            JArray p_arr = new JArray();
            JObject p_item = new JObject();
            p_item.Add("hospitalDr", Global.inf.hospitalDr);
            p_item.Add("interfaceDr", Global.inf.interfaceDr);
            p_item.Add("output", output);
            p_arr.Add(p_item);
            JObject p_input = new JObject();
            // The conversion request is an envelope with a code and a params array of one item,
            // holding hospitalDr, interfaceDr and the raw output.
            p_input.Add("code", "09010054");
            p_input.Add("params", p_arr);
            InvokeHelper invoker = new InvokeHelper();
            // Only the form sees the converted result. The selection below indexes into the raw
            // output arrays, so both must list items in the same order.
            JObject result = invoker.invokeInsuService(p_input.ToString(), "患者信息编码转换");

            PatientInsuInfo pat = new PatientInsuInfo(result);
            try
            {
                IntPtr browserHandle = WinApi.GetWindowsHandle("prBrowser");
                pat.StartPosition = FormStartPosition.CenterScreen;
                pat.BringToFront();
                // insuInfoIndex and idInfoIndex are read only after OK, so they are assumed to
                // point at valid rows of the arrays parsed below.
                if (pat.ShowDialog(new WindowWrapper(browserHandle)) == DialogResult.OK)
                {
                    JArray insu_arr = JArray.Parse(JsonHelper.getDestValue(output, "insuinfo"));
                    JArray id_arr = JArray.Parse(JsonHelper.getDestValue(output, "idetinfo"));
                    JObject insu_selected_item = (JObject)insu_arr[pat.insuInfoIndex];
                    JObject id_selected_item;
                    // An empty idetinfo array yields an empty object, so selectedIdInfo is always
                    // present in the result even when there is no identity record.
                    if (id_arr.Count != 0)
                    {
                        id_selected_item = (JObject)id_arr[pat.idInfoIndex];                        
                    }
                    else {
                        id_selected_item=new JObject();
                    }
                    // JObject.Add throws if the selected item already has these keys. The catch
                    // below would then report the exception with -1.
                    insu_selected_item.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    insu_selected_item.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                    // A second call on the same JSON replaces the old selection. A first call
                    // inserts the new property just before "output", so the selections serialize
                    // ahead of it.
                    if (pio["selectedInsuInfo"] != null)
                    {
                        pio["selectedInsuInfo"] = insu_selected_item;
                    }
                    else
                    {
                        pio.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", insu_selected_item));
                    }
                    if (pio["selectedIdInfo"] != null)
                    {
                        pio["selectedIdInfo"] = id_selected_item;
                    }
                    else
                    {
                        pio.Property("output").AddBeforeSelf(new JProperty("selectedIdInfo", id_selected_item));
                    }
                    // The whole input object, now with both selections, is the success payload for
                    // slot 2.
                    errMsg = pio.ToString();

                    ((object[])o)[0] = 0;
                    ((object[])o)[2] = errMsg;
                }
                else
                {
                    ((object[])o)[0] = -1;
                    ((object[])o)[2] = "收款员取消结算！";
                }
            }
            catch (Exception ex)
            {
                errMsg = JsonHelper.setIrisReturnValue(-1, "门诊结算异常：" + ex.Message).ToString();
                ((object[])o)[0] = -1;
                ((object[])o)[2] = errMsg;
            }
        }

        /// <summary>
        /// Builds the outpatient registration payload from the patient's diagnoses and the choices
        /// on the registration form. Slot 1 gets the payload JSON with status 0, a JSON exception
        /// record when the diagnoses lookup fails, or plain text on cancel or error.
        /// </summary>
        [STAThread]
        public void showOutPatRegisterForm(object o)
        {
            string errMsg = "";
            // On success errMsg holds the diagnosis JSON, not an error, and it is parsed just
            // below.
            if (hIS.getPatDiagnoses(Global.pat, out errMsg) != 0)
            {
                ((object[])o)[0] = -1;
                ((object[])o)[1] = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", errMsg).ToString();

            }
            else
            {
                // This parse is outside the try, so a malformed diagnosis reply escapes the method
                // and yields no -1 result.
                JObject dis = JObject.Parse(errMsg);
                JObject sendOutpat_input = new JObject();
                try
                {
                    IntPtr browserHandle = WinApi.GetWindowsHandle("prBrowser");
                    JArray diseinfo_arr = JArray.Parse(JsonHelper.getDestValue(dis, "diseinfo"));
                    OutpatientRegistration oreg = new OutpatientRegistration();
                    // The combo boxes are data-bound to DataTables with Code and Name columns.
                    // Each loop below runs through every row without breaking, so if codes repeat,
                    // the last matching row wins.
                    DataTable dt_insuType = (DataTable)oreg.dblkcbxInsuranceType.DataSource;
                    for (int i = 0; i < dt_insuType.Rows.Count; i++)
                    {
                        if (dt_insuType.Rows[i]["Code"].ToString() == Global.pat.insuType)
                        {
                            oreg.dblkcbxInsuranceType.Text = dt_insuType.Rows[i]["Name"].ToString();
                            oreg.insuType = dt_insuType.Rows[i]["Code"].ToString();
                            // Work-injury patients see a fixed label, but insuType keeps the code
                            // from the matched row, and that code is what gets sent.
                            if (Global.pat.isWorkInjury)
                            {
                                oreg.dblkcbxInsuranceType.Text = "工伤保险";
                            }
                        }
                    }

                    DataTable dt_medicalType = (DataTable)oreg.dblkcbxMedicalType.DataSource;
                    for (int i = 0; i < dt_medicalType.Rows.Count; i++)
                    {
                        // Preselects the row whose code is "11". If no row has it, the form keeps
                        // its own default text and med_type.
                        if (dt_medicalType.Rows[i]["Code"].ToString() == "11")
                        {
                            oreg.dblkcbxMedicalType.Text = dt_medicalType.Rows[i]["Name"].ToString();
                            oreg.med_type = dt_medicalType.Rows[i]["Code"].ToString();
                        }
                    }

                    DataTable dt_settType = (DataTable)oreg.dblkcbxSettelmentWay.DataSource;
                    for (int i = 0; i < dt_settType.Rows.Count; i++)
                    {
                        // The same preselection by code for the settlement way, matching "01".
                        if (dt_settType.Rows[i]["Code"].ToString() == "01")
                        {
                            oreg.dblkcbxSettelmentWay.Text = dt_settType.Rows[i]["Name"].ToString();
                            oreg.psn_setlway = dt_settType.Rows[i]["Code"].ToString();
                        }
                    }

                    // Adds a readable diag_type_name for types 1 to 4 so the grid can show it.
                    // Rows with any other type get no such field.
                    for (int i = 0; i < diseinfo_arr.Count; i++)
                    {
                        string diaTypeCode = JsonHelper.getDestValue((JObject)diseinfo_arr[i], "diag_type"); ;
                        switch (diaTypeCode)
                        {
                            case "1":
                                // The empty object assigned first is at once replaced by the
                                // string, so the field always ends up as text.
                                diseinfo_arr[i]["diag_type_name"] = new JObject();
                                diseinfo_arr[i]["diag_type_name"] = "西医主要诊断";
                                break;
                            case "2":
                                diseinfo_arr[i]["diag_type_name"] = new JObject();
                                diseinfo_arr[i]["diag_type_name"] = "西医其他诊断";
                                break;
                            case "3":
                                diseinfo_arr[i]["diag_type_name"] = new JObject();
                                diseinfo_arr[i]["diag_type_name"] = "中医主病诊断";
                                break;
                            case "4":
                                diseinfo_arr[i]["diag_type_name"] = new JObject();
                                diseinfo_arr[i]["diag_type_name"] = "中医主证诊断";
                                break;
                            default:
                                break;
                        }
                    }
                    // Newtonsoft builds the table's columns from the first row's properties. Rows
                    // that have extra fields can make it throw, and the catch handles that.
                    oreg.DtDiagnose = (DataTable)JsonConvert.DeserializeObject(diseinfo_arr.ToString(), (typeof(DataTable)));

                    // The grid works on a copy made from the JSON text, so edits on the form do
                    // not change diseinfo_arr.
                    if (oreg.ShowDialog(new WindowWrapper(browserHandle)) == DialogResult.OK)
                    {
                        string diaCode = oreg.diseCodg;
                        string diaName = oreg.diseName;

                        // If the form leaves the diagnosis blank, the discharge main diagnosis
                        // from the lookup fills in. Global.pat.disCode then gets whichever value
                        // was chosen.
                        if (string.IsNullOrEmpty(diaCode))
                        {
                            diaCode = JsonHelper.getDestValue(dis, "mdtrtinfo.dscg_maindiag_code");
                        }
                        Global.pat.disCode = diaCode;
                        if (string.IsNullOrEmpty(diaName))
                        {
                            diaName = JsonHelper.getDestValue(dis, "mdtrtinfo.dscg_maindiag_name");

                        }
                        JObject hosinfo = new JObject();
                        string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        hosinfo.Add("psn_no", Global.pat.psn_no);
                        hosinfo.Add("insutype", oreg.insuType);
                        hosinfo.Add("begntime", JsonHelper.getDestValue(dis, "mdtrtinfo.begntime"));
                        hosinfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                        hosinfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                        // The same admission id goes in twice: converted by Utils.convertAdmDr
                        // here as ipt_otp_no, and unconverted below as chrg_bchno.
                        hosinfo.Add("ipt_otp_no", Utils.convertAdmDr(Global.pat.adm_Dr.ToString()));
                        hosinfo.Add("atddr_no", JsonHelper.getDestValue(dis, "mdtrtinfo.atddr_no"));
                        hosinfo.Add("dr_name", JsonHelper.getDestValue(dis, "mdtrtinfo.chfpdr_name"));
                        hosinfo.Add("dept_code", JsonHelper.getDestValue(dis, "mdtrtinfo.adm_dept_codg"));
                        hosinfo.Add("dept_name", JsonHelper.getDestValue(dis, "mdtrtinfo.adm_dept_name"));
                        hosinfo.Add("exp_content", "");
                        hosinfo.Add("caty", "72");
                        sendOutpat_input.Add("data", hosinfo);
                        JObject mdtrtinfo = new JObject();
                        // vali_flag "1" is set on every diagnosis only after the dialog closes, so
                        // the grid never shows it, but the sent diseinfo carries it.
                        for (int i = 0; i < diseinfo_arr.Count; i++)
                        {
                            diseinfo_arr[i]["vali_flag"] = new JObject();
                            diseinfo_arr[i]["vali_flag"] = "1";
                        }
                        mdtrtinfo.Add("mdtrt_id", Global.pat.mdtrtID);
                        mdtrtinfo.Add("psn_no", Global.pat.psn_no);
                        // Global.pat.medType must be set here because settlementinfo reads it a
                        // few lines below.
                        Global.pat.medType = oreg.med_type;
                        mdtrtinfo.Add("med_type", oreg.med_type);
                        mdtrtinfo.Add("begntime", JsonHelper.getDestValue(dis, "mdtrtinfo.begntime"));
                        mdtrtinfo.Add("main_cond_dscr", JsonHelper.getDestValue(dis, "mdtrtinfo.main_cond_dscr"));
                        mdtrtinfo.Add("dise_codg", diaCode);
                        mdtrtinfo.Add("dise_name", diaName);
                        mdtrtinfo.Add("birctrl_type", JsonHelper.getDestValue(dis, "mdtrtinfo.birctrl_type"));
                        mdtrtinfo.Add("matn_type", JsonHelper.getDestValue(dis, "mdtrtinfo.matn_type"));
                        mdtrtinfo.Add("exp_content", "");
                        JObject settlementinfo = new JObject();
                        settlementinfo.Add("psn_no", Global.pat.psn_no);
                        settlementinfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                        settlementinfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                        settlementinfo.Add("med_type", Global.pat.medType);
                        settlementinfo.Add("medfee_sumamt", "");
                        settlementinfo.Add("psn_setlway", oreg.psn_setlway);
                        settlementinfo.Add("mdtrt_id", Global.pat.mdtrtID);
                        settlementinfo.Add("chrg_bchno", Global.pat.adm_Dr.ToString());
                        settlementinfo.Add("acct_used_flag", oreg.personAccountUsedFlag);
                        settlementinfo.Add("insutype", oreg.insuType);
                        settlementinfo.Add("pub_hosp_rfom_flag", "");
                        settlementinfo.Add("exp_content11","");
                        // Final outpatient shape: data (the visit header), mdtrtinfo, diseinfo and
                        // settlement, serialized into slot 1.
                        sendOutpat_input.Add("mdtrtinfo", mdtrtinfo);
                        sendOutpat_input.Add("diseinfo", diseinfo_arr);
                        sendOutpat_input.Add("settlement", settlementinfo);
                        ((object[])o)[0] = 0;
                        ((object[])o)[1] = sendOutpat_input.ToString();
                    }
                    else
                    {
                        ((object[])o)[0] = -1;
                        ((object[])o)[1] = "收费员取消操作！";
                    }
                }
                catch (Exception ex)
                {
                    ((object[])o)[0] = -1;
                    ((object[])o)[1] = "登记界面显示异常：" + ex.Message;
                }
            }
        }

        /// <summary>
        /// Inpatient counterpart of the outpatient method. It narrows the diagnoses to one source
        /// group, numbers them, and builds mdtrtinfo and diseinfo from the form's choices. The
        /// status and slot-1 rules match the outpatient method.
        /// </summary>
        [STAThread]
        public void showInPatRegisterForm(object o)
        {
            string errMsg = "";
            if (hIS.getPatDiagnoses(Global.pat, out errMsg) != 0)
            {
                ((object[])o)[0] = -1;
                ((object[])o)[1] = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", errMsg).ToString();

            }
            else
            {
                // This parse is outside the try as well, so malformed diagnosis JSON propagates to
                // the caller.
                JObject dis = JObject.Parse(errMsg);
                JObject sendInpat_input = new JObject();
                try
                {
                    IntPtr browserHandle = WinApi.GetWindowsHandle("prBrowser");
                    JArray diseinfo_arr = JArray.Parse(JsonHelper.getDestValue(dis, "diseinfo"));
                    string diaCode = "";
                    string diaName = "";
                    JArray disArr = new JArray();
                    JArray dis_new_inPat = new JArray();
                    JArray dis_new_outPat = new JArray();
                    for (int i = 0; i < diseinfo_arr.Count; i++)
                    {
                        string diaTypeCode = JsonHelper.getDestValue((JObject)diseinfo_arr[i], "diag_type");
                        switch (diaTypeCode)
                        {
                            case "1":
                                diseinfo_arr[i]["diag_type_name"] = new JObject();
                                diseinfo_arr[i]["diag_type_name"] = "西医主要诊断";
                                break;
                            case "2":
                                diseinfo_arr[i]["diag_type_name"] = new JObject();
                                diseinfo_arr[i]["diag_type_name"] = "西医其他诊断";
                                break;
                            case "3":
                                diseinfo_arr[i]["diag_type_name"] = new JObject();
                                diseinfo_arr[i]["diag_type_name"] = "中医主病诊断";
                                break;
                            case "4":
                                diseinfo_arr[i]["diag_type_name"] = new JObject();
                                diseinfo_arr[i]["diag_type_name"] = "中医主证诊断";
                                break;
                            default:
                                break;
                        }
                        // Every diagnosis must carry a diaTypeCode field. A missing one gives
                        // null, and calling ToString on it throws, which ends in the "display
                        // error" result.
                        if (((JObject)diseinfo_arr[i])["diaTypeCode"].ToString() == "ADD")
                        {
                            dis_new_inPat.Add(diseinfo_arr[i]);
                        }
                        if (((JObject)diseinfo_arr[i])["diaTypeCode"].ToString() == "OPD")
                        {
                            dis_new_outPat.Add(diseinfo_arr[i]);
                        }
                    }
                    // Rows tagged ADD take priority. OPD rows are used only when there is no ADD
                    // row, and rows with any other tag are dropped. For example, tags [OPD, ADD,
                    // OPD] keep just the one ADD row.
                    if (dis_new_inPat.Count > 0)
                    {
                        // Deep cloning keeps the renumbering below from changing the items in
                        // diseinfo_arr.
                        disArr = (JArray)dis_new_inPat.DeepClone();
                    }
                    else
                    {
                        disArr = (JArray)dis_new_outPat.DeepClone();
                    }

                    for (int i = 0; i < disArr.Count; i++)
                    {
                        // Sort numbers start at 1 in list order. Three kept rows get 1, 2 and 3,
                        // whatever numbers they had before.
                        disArr[i]["diag_srt_no"] = i + 1;
                        // Every kept row must have maindiag_flag. If more than one row is flagged
                        // "1", the last of them sets diaCode and diaName.
                        if (disArr[i]["maindiag_flag"].ToString() == "1")
                        {
                            diaCode = disArr[i]["diag_code"].ToString();
                            diaName = disArr[i]["diag_name"].ToString();
                        }
                    }
                    // The outpatient registration form is reused for inpatients. Only the
                    // preselected values and the diagnosis rows differ.
                    OutpatientRegistration oreg = new OutpatientRegistration();
                    DataTable dt_insuType = (DataTable)oreg.dblkcbxInsuranceType.DataSource;
                    int insuTypeRowIndex = 0;
                    for (int i = 0; i < dt_insuType.Rows.Count; i++)
                    {
                        if (dt_insuType.Rows[i]["Code"].ToString() == Global.pat.insuType)
                        {
                            insuTypeRowIndex = i;
                            oreg.dblkcbxInsuranceType.Text = dt_insuType.Rows[i]["Name"].ToString();
                            oreg.insuType = dt_insuType.Rows[i]["Code"].ToString();
                        }
                    }
                    DataTable dt_medicalType = (DataTable)oreg.dblkcbxMedicalType.DataSource;
                    for (int i = 0; i < dt_medicalType.Rows.Count; i++)
                    {
                        // The inpatient default medical type is the row coded "21". There is no
                        // work-injury label override here.
                        if (dt_medicalType.Rows[i]["Code"].ToString() == "21")
                        {
                            oreg.dblkcbxMedicalType.Text = dt_medicalType.Rows[i]["Name"].ToString();
                            oreg.med_type = dt_medicalType.Rows[i]["Code"].ToString();
                        }
                    }

                    // The grid shows the filtered, renumbered rows, and those same rows are sent
                    // as diseinfo.
                    oreg.DtDiagnose = (DataTable)JsonConvert.DeserializeObject(disArr.ToString(), (typeof(DataTable)));

                    if (oreg.ShowDialog(new WindowWrapper(browserHandle)) == DialogResult.OK)
                    {

                        string diseCodg = "";
                        string diseName = "";

                        // The form's diagnosis is used as it is. Unlike the outpatient path,
                        // nothing falls back to the discharge diagnosis when it is blank.
                        diseCodg = oreg.diseCodg;
                        diseName = oreg.diseName;
                        JObject hosinfo = new JObject();
                        hosinfo.Add("psn_no", Global.pat.psn_no);
                        // Here insutype comes from Global.pat, not from the form's selection as in
                        // the outpatient payload.
                        hosinfo.Add("insutype", Global.pat.insuType);
                        hosinfo.Add("coner_name", JsonHelper.getDestValue(dis, "mdtrtinfo.coner_name"));
                        hosinfo.Add("tel", JsonHelper.getDestValue(dis, "mdtrtinfo.tel"));
                        hosinfo.Add("begntime", JsonHelper.getDestValue(dis, "mdtrtinfo.begntime"));
                        hosinfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                        hosinfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                        hosinfo.Add("med_type", oreg.med_type);
                        hosinfo.Add("ipt_no", JsonHelper.getDestValue(dis, "mdtrtinfo.ipt_no"));
                        hosinfo.Add("medrcdno", JsonHelper.getDestValue(dis, "mdtrtinfo.medrcdno"));
                        hosinfo.Add("atddr_no", JsonHelper.getDestValue(dis, "mdtrtinfo.atddr_no"));
                        hosinfo.Add("chfpdr_name", JsonHelper.getDestValue(dis, "mdtrtinfo.chfpdr_name"));
                        hosinfo.Add("adm_diag_dscr", "");
                        hosinfo.Add("adm_dept_codg", JsonHelper.getDestValue(dis, "mdtrtinfo.adm_dept_codg"));
                        hosinfo.Add("adm_dept_name", JsonHelper.getDestValue(dis, "mdtrtinfo.adm_dept_name"));
                        hosinfo.Add("adm_bed", JsonHelper.getDestValue(dis, "mdtrtinfo.adm_bed"));
                        hosinfo.Add("dscg_maindiag_code", JsonHelper.getDestValue(dis, "mdtrtinfo.dscg_maindiag_code"));
                        hosinfo.Add("dscg_maindiag_name", JsonHelper.getDestValue(dis, "mdtrtinfo.dscg_maindiag_name"));
                        hosinfo.Add("main_cond_dscr", JsonHelper.getDestValue(dis, "mdtrtinfo.main_cond_dscr"));
                        hosinfo.Add("dise_codg", diseCodg);
                        hosinfo.Add("dise_name", diseName);
                        hosinfo.Add("oprn_oprt_code", oreg.oprn_oprt_code);
                        hosinfo.Add("oprn_oprt_name", oreg.oprn_oprt_name);
                        hosinfo.Add("fpsc_no", JsonHelper.getDestValue(dis, "mdtrtinfo.fpsc_no"));
                        hosinfo.Add("matn_type", JsonHelper.getDestValue(dis, "mdtrtinfo.matn_type"));
                        hosinfo.Add("birctrl_type", JsonHelper.getDestValue(dis, "mdtrtinfo.birctrl_type"));
                        hosinfo.Add("latechb_flag", JsonHelper.getDestValue(dis, "mdtrtinfo.latechb_flag"));
                        hosinfo.Add("dise_type_code", oreg.dise_type_code);
                        hosinfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                        // The treatment area code comes from the interface settings in Global.inf,
                        // and the insured area comes from the card read.
                        hosinfo.Add("mdtrtarea_admvs", Global.inf.areaCode);
                        sendInpat_input.Add("mdtrtinfo", hosinfo);
                        sendInpat_input.Add("diseinfo", disArr);
                        // The chosen diagnosis and medical type are written back into Global.pat
                        // for use after this method returns.
                        Global.pat.disCode = diseCodg;
                        Global.pat.disName = diseName;
                        Global.pat.medType = oreg.med_type;
                        // ExpContent is set only for work injury. Otherwise it keeps any earlier
                        // value.
                        if (Global.pat.isWorkInjury)
                        {
                            Global.pat.ExpContent = "GGS";
                        }
                        ((object[])o)[0] = 0;
                        ((object[])o)[1] = sendInpat_input.ToString();
                    }
                    else
                    {
                        ((object[])o)[0] = -1;
                        ((object[])o)[1] = "收费员取消操作！";
                    }
                }
                catch (Exception ex)
                {
                    ((object[])o)[0] = -1;
                    ((object[])o)[1] = "登记界面显示异常：" + ex.Message;
                }
            }
        }

        /// <summary>
        /// Opens the fee upload form for the visit id in slot 1 and the check flag in slot 2. On OK
        /// it writes status 0 and the form's outParam to slot 3, and any other outcome gives -1
        /// with text in slot 3.
        /// </summary>
        [STAThread]
        public void uploadFee(object o)
        {
            string errMsg = "";
            Object[] obj = (Object[])o;
            try
            {
                IntPtr browserHandle = WinApi.GetWindowsHandle("prBrowser");

                string mdtrt_id = ((object[])o)[1].ToString();
                // int.Parse throws on text that is not a number, and the catch reports that as an
                // "uploadFee" error.
                int check_flag = int.Parse(((object[])o)[2].ToString());
                FeeUpload fup = new FeeUpload(mdtrt_id, check_flag);
                fup.StartPosition = FormStartPosition.CenterScreen;
                DialogResult dialogResult = fup.ShowDialog(new WindowWrapper(browserHandle));
                if (dialogResult == DialogResult.OK)
                {
                    ((object[])o)[0] = 0;
                    ((object[])o)[3] = fup.outParam;
                }
                else
                {
                    // errMsg has just been set to non-empty text, so the conditional below always
                    // gives -1 on this path.
                    errMsg = "收款员取消";
                    ((object[])o)[0] = (errMsg == "") ? 0 : -1;
                    ((object[])o)[3] = errMsg;
                }
            }
            catch (Exception ex)
            {
                // The same conditional applies here, and the message is never empty, so the result
                // is -1.
                errMsg = "uploadFee 异常：" + ex.Message;
                ((object[])o)[0] = (errMsg == "") ? 0 : -1;
                ((object[])o)[3] = errMsg;
                o = obj;
            }
        }

        /// <summary>
        /// Shows the settlement details for the JSON in slot 1 and writes the status to slot 0.
        /// Slot 1 is overwritten with an empty string on OK or with the reason otherwise.
        /// </summary>
        [STAThread]
        public void showSettlementForm(object o)
        {
            string errMsg = "";
            // The parse is outside the try, so input that is not JSON throws to the caller instead
            // of giving -1.
            JObject input = JObject.Parse(((object[])o)[1].ToString());
            try
            {
                IntPtr browserHandle = WinApi.GetWindowsHandle("prBrowser");
                // The form gets the parsed object itself, so it sees the same JObject that was
                // built from slot 1.
                SettlementInfo set = new SettlementInfo(input);
                DialogResult dialogResult = set.ShowDialog(new WindowWrapper(browserHandle));
                if (dialogResult == DialogResult.OK)
                {
                    ((object[])o)[0] = 0;
                    ((object[])o)[1] = errMsg;
                }
                else
                {
                    errMsg = "收款员取消";
                    ((object[])o)[0] = -1;
                    ((object[])o)[1] = errMsg;
                }
            }
            catch (Exception ex)
            {
                errMsg = "showSettlementForm 异常：" + ex.Message;
                ((object[])o)[0] = -1;
                ((object[])o)[1] = errMsg;
            }
        }

        /// <summary>
        /// Opens the exception-handling form maximized and modal, with no owner window. It writes
        /// nothing into the argument, and errors only appear in a message box.
        /// </summary>
        [STAThread]
        public void Exception(object o)
        {
            try
            {
                HandleException he = new HandleException();
                he.WindowState = FormWindowState.Maximized;
                he.ShowDialog();
            }
            catch (Exception ex)
            {
                CallBack(ex.Message);
            }
        }

        /// <summary>
        /// Opens the reconciliation form maximized and modal. Failures are shown through CallBack,
        /// and no status is returned.
        /// </summary>
        [STAThread]
        public void CheckAndClearing(object o)
        {
            try
            {
                Clearing clear = new Clearing();
                clear.WindowState = FormWindowState.Maximized;
                clear.ShowDialog();
            }
            catch (Exception ex)
            {
                CallBack(ex.Message);
            }
        }

        /// <summary>
        /// Opens the prescription circulation form with an empty string argument. Like the other
        /// tool forms, it reports errors only in a message box.
        /// </summary>
        [STAThread]
        public void PrescribeCirculation(object o)
        {
            try
            {
                PrescriptionCirculation PC = new PrescriptionCirculation("");
                PC.ShowDialog();
            }
            catch (Exception ex)
            {
                CallBack(ex.Message);
            }
        }

        /// <summary>
        /// Opens the basic data form maximized. The local variable shares the method's name, but it
        /// refers to the form type.
        /// </summary>
        [STAThread]
        public void BasicData(object o)
        {
            try
            {
                BasicData BD = new BasicData();
                BD.WindowState = FormWindowState.Maximized;
                BD.ShowDialog();
            }
            catch (Exception ex)
            {
                CallBack(ex.Message);
            }
        }

        /// <summary>
        /// The form type is fully qualified because this method has the same name as the form's
        /// class.
        /// </summary>
        [STAThread]
        public void ToPutOnRecord(object o)
        {
            try
            {
                Forms.ToPutOnRecord.ToPutOnRecord recordForm = new Forms.ToPutOnRecord.ToPutOnRecord();
                recordForm.ShowDialog();
            }
            catch (Exception ex)
            {
                CallBack(ex.Message);
            }
        }
    }
}
