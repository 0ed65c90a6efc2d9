/*
 * Sends requests to the vendor server and turns the JSON replies into results. Each public call
 * builds its own form fields. Request adds the common fields, posts everything to Method + Host +
 * ControllerPath through WebController.POST and parses the reply. The reply becomes a bool, a
 * MyInfo, or values stored in static Module_Main fields. Every call except BankPay catches any
 * failure, logs it with SaveExceptionMessage, and then returns false or null or changes nothing.
 * PayCheck reads Module_Main.MyInfo.MEMCODE, which is not set here; if MyInfo is null, the
 * exception is logged and no payment value changes.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using 밴드등록기.Models;
using 밴드등록기.Utils;
using 밴드등록기.Windows;

namespace 밴드등록기.Helper
{
    /// <summary>
    /// 업체 서버(로그인, 이용기간, 결제) 요청. 요청은 ControllerPath로 보내고 dbControl이 동작을 정함. 응답은 JSON.
    /// </summary>
    public static class ApiHelper
    {
        public static string Method = "https://";
        /// <summary>
        /// Only the host part of the homepage address is kept. It forms the request URL and is also
        /// sent as siteUrl.
        /// </summary>
        public static string Host = new Uri(Module_Main.homePageUrl).Host;
        public static string ControllerPath = "/app/controller.siso";
        public static string ClassName = "BAND";
        public static string PayCode = "BAND_MONTH";

        /// <summary>
        /// dbControl 동작을 요청하고 응답 JSON을 돌려줌
        /// </summary>
        private static JObject Request(string dbControl, Dictionary<string, string> data)
        {
            // These keys are added to the caller's dictionary, so each call needs a fresh one. A
            // key that is already present, such as a second dbControl, makes Add throw, and the
            // caller's catch block logs it.
            data.Add("dbControl", dbControl);
            data.Add("siteUrl", Host);
            data.Add("CONNECTCODE", "PC");
            data.Add("CLASS", ClassName);
            // A reply that is not a JSON object makes JObject.Parse throw. Like network errors
            // from POST, that goes to the caller's catch.
            return JObject.Parse(WebController.POST(data, Method + Host + ControllerPath));
        }

        private static Dictionary<string, string> Account(string id, string pwd)
        {
            return new Dictionary<string, string> { { "_APP_ID", id }, { "_APP_PW", pwd } };
        }

        /// <summary>
        /// 아이디, 비밀번호를 업체 서버가 받아들였는지
        /// </summary>
        public static bool UserLogin(string id, string pwd)
        {
            try
            {
                // A missing result field casts to null and is not equal to "1". So a missing field
                // counts as a failed login, as does any value other than "1".
                return (string)Request("userLogin", Account(id, pwd))["result"] == "1";
            }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 회원 정보(MyInfo)와 이용기간. 응답을 읽을 수 없으면 null
        /// </summary>
        public static RepData LoginCHK(string id, string pwd)
        {
            try
            {
                MyInfo myInfo = Request("loginCheck", Account(id, pwd)).ToObject<MyInfo>();
                // The dates are stored globally before the method returns, so they are set even if
                // the caller ignores the returned RepData.
                Module_Main.StartDateTime = myInfo.start_datetime;
                Module_Main.EndDateTime = myInfo.expire_datetime;
                return new RepData { resultData = myInfo };
            }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 결제 여부, 첫 결제 여부, 상품 가격, 결제 키, 입금 계좌. 서버가 보내지 않은 값은 그대로 둠
        /// </summary>
        public static void PayCheck()
        {
            try
            {
                JObject res = Request("payCheck", new Dictionary<string, string> { { "_APP_MEM_IDX", Module_Main.MyInfo.MEMCODE } });

                // "1" means true and any other value means false; for example, IsPay "0" sets
                // IsPay to false rather than leaving it unchanged.
                if (res["IsPay"] != null) Module_Main.IsPay = (string)res["IsPay"] == "1";
                if (res["IsFirst"] != null) Module_Main.IsFirst = (string)res["IsFirst"] == "1";
                if (res["price"] != null) Module_Main.Product_Price = (string)res["price"];
                if (res["key"] != null) Module_Main.Pay_key = (string)res["key"];
                if (res["bank"] != null) Module_Main.bankInformation = res["bank"].ToObject<BankInformation>();
            }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
            }
        }

        /// <summary>
        /// 무통장 입금 결제창
        /// </summary>
        public static void BankPay(int month, int price)
        {
            // ShowDialog blocks until the payment window closes, and setting Owner keeps it in
            // front of the main window.
            Win_ZeroPayView win = new Win_ZeroPayView(price, true, month);
            win.Owner = Module_Main._mainWindow;
            win.ShowDialog();
        }
    }
}
