/*
 * Data types for server and board content. MyInfo and BankInformation are plain property bags
 * whose strings all start empty. BoardItemData is a bindable board entry, and most of its
 * properties raise a change notification under their own name. It also exposes a command, built on
 * first use, that opens the entry's page by joining Helper.ApiHelper values with pagelink, b_idx
 * and BCODE.
 */
using System;

namespace 밴드등록기.Models
{
    public class MyInfo
    {
        public string MEMCODE { get; set; } = string.Empty;
        public string UNIQCODE { get; set; } = string.Empty;
        public string expire_datetime { get; set; } = string.Empty;
        public string start_datetime { get; set; } = string.Empty;
        public string period { get; set; } = string.Empty;
    }

    public class BankInformation
    {
        public string account_holder { get; set; } = string.Empty;
        public string account_number { get; set; } = string.Empty;
        public string bank_name { get; set; } = string.Empty;
        public string qr { get; set; } = string.Empty;
    }

    public class BoardItemData : ObservableObject
    {
        /// <summary>
        /// Plain auto-property with no change notification, unlike the bindable fields below it.
        /// </summary>
        public string type { get; set; }
        private string _b_idx;
        public string b_idx
        {
            get { return _b_idx; }
            set { _b_idx = value; OnPropertyChanged("b_idx"); }
        }

        private string _b_title;
        public string b_title
        {
            get { return _b_title; }
            set { _b_title = value; OnPropertyChanged("b_title"); }
        }

        private string _b_title_en;
        public string b_title_en
        {
            get { return _b_title_en; }
            set { _b_title_en = value; OnPropertyChanged("b_title_en"); }
        }
        private string _b_title_cn;
        public string b_title_cn
        {
            get { return _b_title_cn; }
            set { _b_title_cn = value; OnPropertyChanged("b_title_cn"); }
        }
        private string _b_title_jp;
        public string b_title_jp
        {
            get { return _b_title_jp; }
            set { _b_title_jp = value; OnPropertyChanged("b_title_jp"); }
        }
        private string _b_contents_en;
        public string b_contents_en
        {
            get { return _b_contents_en; }
            set { _b_contents_en = value; OnPropertyChanged("b_contents_en"); }
        }

        private string _b_contents_jp;
        public string b_contents_jp
        {
            get { return _b_contents_jp; }
            set { _b_contents_jp = value; OnPropertyChanged("b_contents_jp"); }
        }

        private string _b_hits;
        public string b_hits
        {
            get { return _b_hits; }
            set { _b_hits = value; OnPropertyChanged("b_hits"); }
        }

        private string _b_user_idx;
        public string b_user_idx
        {
            get { return _b_user_idx; }
            set { _b_user_idx = value; OnPropertyChanged("b_user_idx"); }
        }

        private string _m_name;
        public string m_name
        {
            get { return _m_name; }
            set { _m_name = value;
                // An empty name is replaced with a fixed placeholder by calling this setter again.
                // The second pass holds a non-empty value, so the recursion stops after one step
                // and OnPropertyChanged fires twice.
                if (value.Equals(string.Empty)) m_name = "이름없음";  
                OnPropertyChanged("m_name"); }
        }

        private string _b_regdate;
        public string b_regdate
        {
            get { return _b_regdate;}
            set { _b_regdate = value; OnPropertyChanged("b_regdate"); }
        }

        private string _b_reply;
        public string b_reply
        {
            get { return _b_reply; }
            set {
                _b_reply = value; OnPropertyChanged("b_reply"); }
        }

        private string _comment_cnt;
        public string comment_cnt
        {
            get { return _comment_cnt; }
            set
            {
                _comment_cnt = value; OnPropertyChanged("comment_cnt");
            }
        }

        private string _num;
        public string num
        {
            get { return _num; }
            set { _num = value; OnPropertyChanged("num"); }
        }

        private bool _Select = false;
        public bool Select
        {
            get { return _Select; }
            set { _Select = value; OnPropertyChanged("Select"); }
        }

        private string _b_cate;
        public string b_cate
        {
            get { return _b_cate; }
            set { _b_cate = value; OnPropertyChanged("b_cate"); }
        }

        private string _file;
        public string file
        {
            get { return _file; }
            set { _file = value; OnPropertyChanged("file"); }
        }

        private string _href;
        public string href
        {
            get { return _href; }
            set
            {
                _href = value; OnPropertyChanged("href");
            }
        }
        private string _Contentstring;
        public string Contentstring
        {
            get { return _Contentstring; }
            set { _Contentstring = value; OnPropertyChanged("Contentstring"); }
        }

        /// <summary>
        /// Starts empty and its setter raises no notification; it only supplies the page segment of
        /// the address built in GotoLink.
        /// </summary>
        private string _pagelink = string.Empty;
        public string pagelink
        {
            get { return  _pagelink; }
            set { _pagelink = value; }
        }

        private System.Windows.Input.ICommand _GotoLinkCommand;
        /// <summary>
        /// Built on first read and then cached, so every binding gets the same RelayCommand; the
        /// command parameter is discarded.
        /// </summary>
        public System.Windows.Input.ICommand GotoLinkCommand
        {
            get
            {
                if (_GotoLinkCommand == null)
                {
                    _GotoLinkCommand = new Utils.RelayCommand(param => GotoLink());
                }
                return _GotoLinkCommand;
            }
        }
        /// <summary>
        /// Joins Helper.ApiHelper.Method, Helper.ApiHelper.Host, a slash and pagelink, then appends
        /// the CODE and BCODE query values. For example, pagelink "view", b_idx "12" and BCODE "7"
        /// give a tail of "/view?CODE=12&amp;BCODE=7". The whole string is stored in Link before
        /// Process.Start receives it, and any exception from the launch is caught and dropped, so a
        /// failed launch shows the user nothing.
        /// </summary>
        protected void GotoLink()
        {
            try {
                System.Diagnostics.Process.Start(Link = Helper.ApiHelper.Method+Helper.ApiHelper.Host+"/"+ pagelink + "?CODE=" + b_idx + "&BCODE="+BCODE);
            }catch(Exception)
            {
            }
        }
        public string b_contents
        {
            get { return _b_contents; }
            set { _b_contents = value; OnPropertyChanged("b_contents"); }
        }
        /// <summary>
        /// Backing field declared after its property; it starts as an empty string rather than
        /// null, unlike the other content fields.
        /// </summary>
        private string _b_contents = string.Empty;

        private string _b_contents_cn;
        public string b_contents_cn
        {
            get { return _b_contents_cn; }
            set { _b_contents_cn = value; OnPropertyChanged("b_contents_cn"); }
        }


        /// <summary>
        /// These auto-properties start empty and raise no change notification; GotoLink overwrites
        /// Link each time it runs.
        /// </summary>
        public string DisPlayName { get; set; } = string.Empty;
        public string Link { get; set; } = string.Empty;

        public string BCODE { get; set; } = string.Empty;

        public string DisPlayConetnetString { get; set; } = string.Empty;
    }
}
