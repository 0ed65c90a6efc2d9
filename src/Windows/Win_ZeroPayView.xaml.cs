/*
 * Opens a payment page inside an embedded WinForms WebBrowser hosted in the WPF window. Each
 * constructor loads the member's id, index, name, email and phone through GetMemberData, creates a
 * new browser stored in the static Web and Win fields, then POSTs a URL-encoded form to the
 * payment server. The constructors differ in price, the ZEROEXTEND1 value, the return and
 * notification URLs, the optional month count and key, and whether the card or account page opens.
 * When a loaded page's URL contains the mobile success path, DocumentCompleted shows a completion
 * message.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using 밴드등록기.Helper;
using 밴드등록기.Utils;
using Newtonsoft.Json;
using 밴드등록기.ViewModels;
using System.Runtime.InteropServices;
using System.Text;


namespace 밴드등록기.Windows
{
    /// <summary>
    /// Win_ZeroPayView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Win_ZeroPayView : System.Windows.Window
    {
        /// <summary>
        /// These fields are static, so each new window replaces the browser and host set by any
        /// earlier instance. DocumentCompleted reads the current URL from this shared Web.
        /// </summary>
        public static System.Windows.Forms.Integration.WindowsFormsHost Win;
        public static System.Windows.Forms.WebBrowser Web;
        /// <summary>
        /// Encodes the text as Base64 over the given encoding, using UTF-8 when none is passed. For
        /// example, "ab" gives the bytes 0x61 0x62 and the string "YWI=".
        /// </summary>
        public  string Base64Encoding(string EncodingText, Encoding oEncoding = null)
            {
                if (oEncoding == null) oEncoding = Encoding.UTF8;
                var plainTextBytes = oEncoding.GetBytes(EncodingText);
                return Convert.ToBase64String(plainTextBytes);
            }

        /// <summary>
        /// GetMemberData fills these before the form is built. A missing JSON key leaves null,
        /// which string.Format writes as empty text.
        /// </summary>
        string Id = "";
        string Idx = "";
        string UserName = "";
        string Email = "";
        string HP = "";



        public Win_ZeroPayView()
        {
            this.InitializeComponent();
            Helper.InternetBrowser.SetBrowserEmulationVersion(); //웹브라우저(IE버전을 11로 설정한다) 

            // This call sits outside the try block, so a failed request or an unparseable reply
            // throws out of the constructor instead of being swallowed.
            GetMemberData();
            Win_ZeroPayView.Web = new System.Windows.Forms.WebBrowser();
            Win_ZeroPayView.Web.DocumentCompleted += web_Content_DocumentCompleted;
            Win_ZeroPayView.Web.ScriptErrorsSuppressed = true;
            this.WindowsFormsHost.Child = Win_ZeroPayView.Web;
            Win_ZeroPayView.Win = this.WindowsFormsHost;


            try
            {
                Helper.InternetBrowser.SetBrowserEmulationVersion(); //웹브라우저(IE버전을 11로 설정한다) 

               

                // Product name, price, class name and host are concatenated into the format string
                // itself. The member fields, the Base64-encoded return URL, the close script and
                // the notification URL fill placeholders 0 to 8. int.Parse throws if Product_Price
                // is not a whole number, and the empty catch then leaves the browser blank.
                string postData = string.Format("PRODUCTNAME=" + Module_Main.ProductName + "&PRICE=" + int.Parse(Module_Main.Product_Price) + "&ID={0}&CODE={1}&NAME={2}&EMAIL={3}&TEL={4}&ZEROEXTEND1={5}&returnUrl={6}&complate_script={7}&notiUrl={8}&CPID=YOUR_CPID&LITEIS=N&ZEROEXTEND2=" + ApiHelper.ClassName+ "&CONNECTCODE=PC&siteUrl=" +ApiHelper.Host,
                Id, Idx, UserName, Email, HP, Module_Main.hdd(), 
                Base64Encoding(ApiHelper.Method + ApiHelper.Host + "/payment2/com2.siso"), 
                Base64Encoding("alert(\"프로그램 종료후 재실행해주시기 바랍니다.\"); window.close();"),
                Base64Encoding(ApiHelper.Method + ApiHelper.Host + "/payment2/noti.siso"));

             


                //데이터 변환
                byte[] data = Encoding.UTF8.GetBytes(postData);

                // Passing a byte array as post data makes Navigate send a POST with the given form
                // Content-Type header.
                Win_ZeroPayView.Web.Navigate(ApiHelper.Method + ApiHelper.Host + "/payment2/card.new2.siso", null, data, "Content-Type: application/x-www-form-urlencoded; charset=utf8");
            }

            catch
            {

            }

           

        }

        public Win_ZeroPayView(int Month ,int Price)
        {
            this.InitializeComponent();
            Helper.InternetBrowser.SetBrowserEmulationVersion(); //웹브라우저(IE버전을 11로 설정한다) 

            GetMemberData();
            Win_ZeroPayView.Web = new System.Windows.Forms.WebBrowser();
            Win_ZeroPayView.Web.DocumentCompleted += web_Content_DocumentCompleted;
            Win_ZeroPayView.Web.ScriptErrorsSuppressed = true;
            this.WindowsFormsHost.Child = Win_ZeroPayView.Web;
            Win_ZeroPayView.Win = this.WindowsFormsHost;
            try
            {
                Helper.InternetBrowser.SetBrowserEmulationVersion(); //웹브라우저(IE버전을 11로 설정한다) 

                // Price is multiplied by 1.1 as a double before concatenation, so 10000 is sent as
                // 11000. Placeholder {9} carries the month count, Pay_key is added as key, and the
                // monthly notification URL is used.
                string postData = string.Format("PRODUCTNAME=" + Module_Main.ProductName + "&PRICE=" + (Price* 1.1) + "&ID={0}&CODE={1}&NAME={2}&EMAIL={3}&TEL={4}&ZEROEXTEND1={5}&returnUrl={6}&complate_script={7}&notiUrl={8}&_MONTHCNT={9}&CPID=YOUR_CPID&key=" + Module_Main.Pay_key + "&LITEIS=N&ZEROEXTEND2=" + ApiHelper.ClassName + "&CONNECTCODE=PC&siteUrl=" + ApiHelper.Host,
                Id, Idx, UserName, Email, HP, ApiHelper.PayCode,
                Base64Encoding(ApiHelper.Method + ApiHelper.Host + "/payment2/com2.siso"),
                Base64Encoding("alert(\"프로그램 종료후 재실행해주시기 바랍니다.\"); window.close();"),
                Base64Encoding(ApiHelper.Method + ApiHelper.Host + "/payment2/noti.month.siso"), Month);




                //데이터 변환
                byte[] data = Encoding.UTF8.GetBytes(postData);

                Win_ZeroPayView.Web.Navigate(ApiHelper.Method + ApiHelper.Host + "/payment2/card.new2.siso", null, data, "Content-Type: application/x-www-form-urlencoded; charset=utf8");
            }

            catch
            {

            }

          
        }

        public Win_ZeroPayView(int Price)
        {
            this.InitializeComponent();
            Helper.InternetBrowser.SetBrowserEmulationVersion(); //웹브라우저(IE버전을 11로 설정한다) 

            GetMemberData();
            Win_ZeroPayView.Web = new System.Windows.Forms.WebBrowser();
            Win_ZeroPayView.Web.DocumentCompleted += web_Content_DocumentCompleted;
            Win_ZeroPayView.Web.ScriptErrorsSuppressed = true;
            this.WindowsFormsHost.Child = Win_ZeroPayView.Web;
            Win_ZeroPayView.Win = this.WindowsFormsHost;
            try
            {
                Helper.InternetBrowser.SetBrowserEmulationVersion(); //웹브라우저(IE버전을 11로 설정한다) 

                // This uses the same 1.1 price factor, but sends no month count or key. It uses
                // the member code as ZEROEXTEND1 and a different notification URL.
                string postData = string.Format("PRODUCTNAME=" + Module_Main.ProductName + "&PRICE=" + (Price* 1.1) + "&ID={0}&CODE={1}&NAME={2}&EMAIL={3}&TEL={4}&ZEROEXTEND1={5}&returnUrl={6}&complate_script={7}&notiUrl={8}&CPID=YOUR_CPID&LITEIS=N&ZEROEXTEND2=" + ApiHelper.ClassName+ "&CONNECTCODE=PC&siteUrl=" +ApiHelper.Host,
                 Id, Idx, UserName, Email, HP, Module_Main.MyInfo.MEMCODE,
                 Base64Encoding(ApiHelper.Method + ApiHelper.Host + "/payment2/com2.siso"),
                 Base64Encoding("alert(\"프로그램 종료후 재실행해주시기 바랍니다.\"); window.close();"),
                 Base64Encoding(ApiHelper.Method + ApiHelper.Host + "/payment2/noti.mac.siso"));



                byte[] data = Encoding.UTF8.GetBytes(postData);

                Win_ZeroPayView.Web.Navigate(ApiHelper.Method + ApiHelper.Host + "/payment2/card.new2.siso", null, data, "Content-Type: application/x-www-form-urlencoded; charset=utf8");
            }
            catch
            {
            }

          
            
        }
        public Win_ZeroPayView(int Price , bool IsBank , int Month)
        {
            this.InitializeComponent();
            Helper.InternetBrowser.SetBrowserEmulationVersion(); //웹브라우저(IE버전을 11로 설정한다) 

            GetMemberData();
            Win_ZeroPayView.Web = new System.Windows.Forms.WebBrowser();
            Win_ZeroPayView.Web.DocumentCompleted += web_Content_DocumentCompleted;
            Win_ZeroPayView.Web.ScriptErrorsSuppressed = true;
            this.WindowsFormsHost.Child = Win_ZeroPayView.Web;
            Win_ZeroPayView.Win = this.WindowsFormsHost;
            try
            {
                Helper.InternetBrowser.SetBrowserEmulationVersion(); //웹브라우저(IE버전을 11로 설정한다) 
               
                // In this bank-account variant, the return and notification URLs point at account
                // pages. The key and month count are appended at the end, and the form goes to
                // account.new2.siso instead of the card page.
                string postData = string.Format("PRODUCTNAME=" + Module_Main.ProductName + "&PRICE=" + (Price * 1.1) + "&ID={0}&CODE={1}&NAME={2}&EMAIL={3}&TEL={4}&ZEROEXTEND1={5}&returnUrl={6}&complate_script={7}&notiUrl={8}&CPID=YOUR_CPID&LITEIS=N&ZEROEXTEND2=" + ApiHelper.ClassName + "&CONNECTCODE=PC&siteUrl=" + ApiHelper.Host+ "&key=" + Module_Main.Pay_key + "&_MONTHCNT={9}",
                 Id, Idx, UserName, Email, HP, ApiHelper.PayCode,
                 Base64Encoding(ApiHelper.Method + ApiHelper.Host + "/payment2/account.productcom.siso"),
                 Base64Encoding("alert(\"프로그램 종료후 재실행해주시기 바랍니다.\"); window.close();"),
                 Base64Encoding(ApiHelper.Method + ApiHelper.Host + "/payment2/account.month.siso"),
                 Month.ToString());



                byte[] data = Encoding.UTF8.GetBytes(postData);

                Win_ZeroPayView.Web.Navigate(ApiHelper.Method + ApiHelper.Host + "/payment2/account.new2.siso", null, data, "Content-Type: application/x-www-form-urlencoded; charset=utf8");
            }
            catch
            {
            }
          
        }

        /// <summary>
        /// Builds a POST to the API controller asking for getMemberInfo for the current member
        /// code. It parses the reply as a JSON object and copies m_id, m_idx, m_name, m_email and
        /// m_hp into the fields. JObject.Parse throws when the reply is not a JSON object.
        /// </summary>
        private void GetMemberData()
        {
            string reqUrl = $"{ApiHelper.Method}{ApiHelper.Host}{ApiHelper.ControllerPath}";

            Dictionary<string, string> ReqData = new Dictionary<string, string>();
            ReqData.Add("dbControl", "getMemberInfo");
            ReqData.Add("siteUrl", ApiHelper.Host);
            ReqData.Add("CONNECTCODE", "PC");
            ReqData.Add("CLASS", ApiHelper.ClassName);
            ReqData.Add("_APP_MEM_IDX", Module_Main.MyInfo.MEMCODE); 
            string ReqResult = WebController.POST(ReqData, reqUrl);
            Newtonsoft.Json.Linq.JObject ResJson = Newtonsoft.Json.Linq.JObject.Parse(ReqResult);
            Id = (string)ResJson["m_id"];
            Idx =(string)ResJson["m_idx"] ;
            UserName = (string)ResJson["m_name"];
            Email =(string)ResJson["m_email"] ;
            HP = (string)ResJson["m_hp"];
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

       

        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
        internal interface IServiceProvider
        {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            Object QueryService(ref Guid guidService, ref Guid riid);
        }

        static readonly Guid SID_SWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");

        private void web_Content_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            // This handler runs after every completed document, so the message appears only when
            // navigation lands on a URL containing the success path. Other pages are ignored.
            string curUrl = Win_ZeroPayView.Web.Url.ToString();
            if (curUrl.Contains("payment/mobile.success.siso"))
            {
                Module_Main.ShowMessageBox("", "결제가 완료되었습니다.", null, null, 0);
            }
        }
    }
}
