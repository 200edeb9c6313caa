/*
 * Wraps the center transactions. Each public method builds a JSON body from shared Global state
 * (the current user, workstation and patient visit), wraps it with JsonHelper.setCenterInpar under
 * its function number, and sends it through one InvokeHelper. The reply is turned into a 0/-1
 * code. The register, fee and settlement cancellations share invokeCenter, which nests the body
 * under "data". Sign-in is the only call that writes back to Global: it stores the sign number.
 * Directory download takes two steps: DownDirecotry requests a file, then SaveFile fetches it with
 * 9102 using that reply.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 医保中心业务：签到、撤销登记/费用/结算、目录下载
    /// </summary>
    class CenterBusiness
    {
        /// <summary>
        /// Every transaction in this class goes through this single helper instance.
        /// </summary>
        private InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 中心签到（9001）
        /// </summary>
        /// <param name="joOut">中心返回，output.signinoutb.sign_no 为签到编号；失败时 err_msg 为错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int signIn(out JObject joOut)
        {
            string errMsg;
            JObject joSignIn = new JObject();
            // Operator, MAC and IP come from Global, so Global.user and Global.curEvt must be
            // filled before sign-in. The body is nested under "signIn", not under the "data" key
            // that invokeCenter uses.
            joSignIn.Add("opter_no", Global.user.ID);
            joSignIn.Add("mac", Global.curEvt.mac);
            joSignIn.Add("ip", Global.curEvt.ip);
            JObject joInput = new JObject();
            joInput.Add("signIn", joSignIn);
            joOut = invoker.invokeCenterService("9001", JsonHelper.setCenterInpar("9001", joInput));
            // errMsg is discarded here. On failure the caller reads the center's err_msg from
            // joOut, which is returned either way.
            if (JsonHelper.parseCenterRtnValue(joOut, out errMsg) != 0)
            {
                // Returning here leaves Global.curEvt.signno untouched, so any earlier sign number
                // stays in place.
                return -1;
            }

            // 签到后的交易都带这个签到编号（清算等界面签到后不再自己取）
            Global.curEvt.signno = JsonHelper.getDestValue(joOut, "output.signinoutb.sign_no");
            return 0;
        }

        /// <summary>
        /// 撤销登记（2404 入院登记撤销、2405 出院登记撤销、2202 门诊挂号撤销）
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="outParam">成功：中心返回；失败：中心错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int cancleRegister(string funNO, out string outParam)
        {
            JObject joData = new JObject();
            joData.Add("mdtrt_id", Global.pat.mdtrtID);
            joData.Add("psn_no", Global.pat.psn_no);
            // ipt_otp_no is the HIS visit ID as text. cancleFeeUpload sends the same value as
            // chrg_bchno.
            joData.Add("ipt_otp_no", Global.pat.adm_Dr.ToString());
            joData.Add("exp_content", "");
            return invokeCenter(funNO, joData, out outParam);
        }

        /// <summary>
        /// 撤销费用明细上传（2302 住院、2205 门诊），撤销该次就诊的全部明细
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="outParam">成功：中心返回；失败：中心错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int cancleFeeUpload(string funNO, out string outParam)
        {
            JObject joData = new JObject();
            // 费用明细流水号传 0000 表示全部；收费批次号即上传时写入每条明细的就诊ID
            joData.Add("feedetl_sn", "0000");
            joData.Add("chrg_bchno", Global.pat.adm_Dr.ToString());
            joData.Add("mdtrt_id", Global.pat.mdtrtID);
            joData.Add("psn_no", Global.pat.psn_no);
            joData.Add("exp_content", "");
            return invokeCenter(funNO, joData, out outParam);
        }

        /// <summary>
        /// 撤销结算（2208 门诊、2305 住院）
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="outParam">成功：中心返回（output.setlinfo.setl_id 为撤销后的结算ID）；失败：中心错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int cancleSettlement(string funNO, out string outParam)
        {
            JObject joData = new JObject();
            // Global.pat.settlID must be the settlement being reversed. The setl_id in the reply
            // is what MIIrisServices.cancleSettlement later records as new_setl_id.
            joData.Add("setl_id", Global.pat.settlID);
            joData.Add("mdtrt_id", Global.pat.mdtrtID);
            joData.Add("psn_no", Global.pat.psn_no);
            joData.Add("exp_content", "");
            return invokeCenter(funNO, joData, out outParam);
        }

        /// <summary>
        /// 目录下载：按传入的中心入参申请目录文件
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="inParam">中心入参（已组装的报文）</param>
        /// <returns>中心返回，output.filename 为目录文件名</returns>
        public JObject DownDirecotry(string funNO, string inParam)
        {
            // The prepared body is sent as given and no return code is checked. The caller must
            // inspect output.filename and output.file_qury_no before passing the reply to
            // SaveFile.
            return invoker.invokeCenterService(funNO, inParam);
        }

        /// <summary>
        /// 下载目录文件（9102）保存到本机
        /// </summary>
        /// <param name="joCert">目录下载的中心返回</param>
        /// <returns>errorCode、errorMessage、filePath（本机文件路径）</returns>
        public JObject SaveFile(JObject joCert)
        {
            JObject joFile = new JObject();
            joFile.Add("file_qury_no", JsonHelper.getDestValue(joCert, "output.file_qury_no"));
            joFile.Add("filename", JsonHelper.getDestValue(joCert, "output.filename"));
            joFile.Add("fixmedins_code", Global.inf.hospitalNO);
            JObject joInput = new JObject();
            joInput.Add("fsDownloadIn", joFile);
            // The file goes through DownloadCenterFile rather than invokeCenterService. Its result
            // carries errorCode, errorMessage and filePath instead of the usual center envelope.
            return invoker.DownloadCenterFile(JsonHelper.setCenterInpar("9102", joInput));
        }

        /// <summary>
        /// 以 {data: 入参} 调用中心交易
        /// </summary>
        private int invokeCenter(string funNO, JObject joData, out string outParam)
        {
            JObject joInput = new JObject();
            joInput.Add("data", joData);
            JObject joRtn = invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, joInput));
            // On failure parseCenterRtnValue has already put the center's error text into
            // outParam. On success that text is overwritten with the full reply, so outParam is
            // JSON only when 0 is returned.
            if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0)
            {
                return -1;
            }

            outParam = joRtn.ToString();
            return 0;
        }
    }
}
