/*
 * Builds the JSON request envelope for one interface call and returns it as text. It fills the
 * header fields from global settings, user and patient state, and places the caller's parameters
 * under "input". As a side effect it records the new message id on the current event and the
 * treatment area on the patient.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;

namespace DordaVik.Helper
{
	partial class JsonHelper
	{

		// 公共参数
		public static string setCenterInpar_plain(string infno, JObject joInput)
		{
			dynamic centerInpar = new JObject();
			//info
			centerInpar.infno = infno;
			// The id is the hospital number followed by an 18-digit timestamp down to
			// ten-thousandths of a second; it is kept on the current event for later use.
			Global.curEvt.msgid = Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
			centerInpar.msgid = Global.curEvt.msgid;
			if (Global.inf.hospitalDr.ToString() == "18")
			{
				// 该院区使用所属医院的行政区划
				centerInpar.mdtrtarea_admvs = "420104";
				// The area is written to both the envelope and the patient so the two match.
				Global.pat.mdtrtarea_admvs = "420104";
			}
			else if (Global.inf.hospitalDr.ToString() == "20")
			{
				// 该医院使用固定的行政区划
				centerInpar.mdtrtarea_admvs = "420111";
				Global.pat.mdtrtarea_admvs = "420111";
			}
			else
			{
				centerInpar.mdtrtarea_admvs = Global.inf.areaCode;
				Global.pat.mdtrtarea_admvs = Global.inf.areaCode;
			}
			centerInpar.insuplc_admdvs = Global.pat.insuplc_admdvs;
			centerInpar.recer_sys_code = Global.inf.recivedSystem;
			centerInpar.dev_no = Global.inf.dev_no;
			centerInpar.dev_safe_info = Global.inf.dev_safe_info;
			centerInpar.cainfo = Global.inf.cainfo;
			// This must stay after the general cainfo assignment, which it overrides.
			if ((Global.inf.hospitalDr.ToString() == "18"))
			{
				centerInpar.cainfo = "<CAINFO_HOSPITAL_18>";
			}
			if ((Global.inf.hospitalDr.ToString() == "20"))
			{
				// If hospital 20 uses neither interface, the general cainfo is kept.
				if ((Global.inf.interfaceDr == 43))
				{
					centerInpar.cainfo = "<CAINFO_HOSPITAL_20_INTERFACE_43>";
				}
				if ((Global.inf.interfaceDr == 14))
				{
					centerInpar.cainfo = "<CAINFO_HOSPITAL_20_INTERFACE_14>";
				}
			}
			centerInpar.signtype = Global.inf.signatureType;
			centerInpar.infver = Global.inf.version;
			centerInpar.opter_type = Global.user.type;
			centerInpar.opter = Global.user.ID;
			centerInpar.opter_name = Global.user.name;
			centerInpar.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			centerInpar.fixmedins_code = Global.inf.hospitalNO;
			centerInpar.fixmedins_name = Global.inf.hospitalName;
			centerInpar.sign_no = Global.curEvt.signno;
			centerInpar.Add("input", joInput);    //输入的参数
			return centerInpar.ToString();
		}
	}
}
