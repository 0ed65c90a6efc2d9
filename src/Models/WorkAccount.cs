/*
 * Bindable state for one work account: its credentials, login-type choices, the post to publish,
 * its bands and selected band, HTTP session data and verification status. Properties that a view
 * binds to raise a change notification under their own name. Session data such as customCookie,
 * userNo, the request header collections and the cookies field are plain members. The four
 * NameValueCollection headers carry JsonIgnore, so Newtonsoft.Json skips them when the object is
 * serialized and deserialized, and a deserialized object starts with fresh empty collections.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Net;

using Newtonsoft.Json;

namespace 밴드등록기.Models
{
    public class WorkAccount : ObservableObject
    {
        private string _tick;
        public string tick
        {
            get { return _tick; }
            set { _tick = value; OnPropertyChanged("tick"); }
        }

        private string _idx;
        public string idx
        {
            get { return _idx; }
            set { _idx = value; OnPropertyChanged("idx"); }
        }

        private string _workAccountId;
        public string workAccountId
        {
            get { return _workAccountId; }
            set { _workAccountId = value; OnPropertyChanged("workAccountId"); }
        }

        private string _workAccountPwd;
        public string workAccountPwd
        {
            get { return _workAccountPwd; }
            set { _workAccountPwd = value; OnPropertyChanged("workAccountPwd"); }
        }

        /// <summary>
        /// Each collection setter replaces the whole collection and notifies once; adding or
        /// removing items relies on ObservableCollection's own change events instead.
        /// </summary>
        private ObservableCollection<string> _workAccountLoginTypeList = new ObservableCollection<string>();
        public ObservableCollection<string> workAccountLoginTypeList
        {
            get { return _workAccountLoginTypeList; }
            set { _workAccountLoginTypeList = value; OnPropertyChanged("workAccountLoginTypeList"); }
        }


        /// <summary>
        /// Starts as a new Post rather than null, so bindings to its members resolve before any
        /// post is assigned; workAccountBand below follows the same rule with a new Band.
        /// </summary>
        private Post _workAccountContent = new Post();
        public Post workAccountContent
        {
            get { return _workAccountContent; }
            set { _workAccountContent = value; OnPropertyChanged("workAccountContent"); }
        }

        private ObservableCollection<string> _displayContentList = new ObservableCollection<string>();
        public ObservableCollection<string> displayContentList
        {
            get { return _displayContentList; }
            set { _displayContentList = value; OnPropertyChanged("displayContentList"); }
        }

        private string _displayContent = "";
        public string displayContent
        {
            get { return _displayContent; }
            set { _displayContent = value; OnPropertyChanged("displayContent"); }
        }

        private string _workAccountLoginType;
        public string workAccountLoginType
        {
            get { return _workAccountLoginType; }
            set { _workAccountLoginType = value; OnPropertyChanged("workAccountLoginType"); }
        }

        /// <summary>
        /// Plain auto-properties with no change notification; unlike the header collections below,
        /// they are included when the object is serialized.
        /// </summary>
        public string customCookie { get; set; } = string.Empty;
        public string userNo { get; set; } = string.Empty;

        [JsonIgnore]
        public NameValueCollection bandListHeader { get; set; } = new NameValueCollection();

        [JsonIgnore]
        public NameValueCollection bandListTokenHeader { get; set; } = new NameValueCollection();

        [JsonIgnore]
        public NameValueCollection userNoHeader { get; set; } = new NameValueCollection();

        [JsonIgnore]
        public NameValueCollection memberListHeader { get; set; } = new NameValueCollection();

        private ObservableCollection<Band> _workAccountBandList = new ObservableCollection<Band>();
        public ObservableCollection<Band> workAccountBandList
        {
            get { return _workAccountBandList; }
            set { _workAccountBandList = value; OnPropertyChanged("workAccountBandList"); }
        }

        private Band _workAccountBand = new Band();
        public Band workAccountBand
        {
            get { return _workAccountBand; }
            set { _workAccountBand = value; OnPropertyChanged("workAccountBand"); }
        }

        private string _displayBand = "";
        public string displayBand
        {
            get { return _displayBand; }
            set { _displayBand = value; OnPropertyChanged("displayBand"); }
        }

        /// <summary>
        /// Kept as a string starting at "0" and set separately; nothing here updates it when
        /// workAccountBandList changes.
        /// </summary>
        private string _workAccountBandCount = "0";
        public string workAccountBandCount
        {
            get { return _workAccountBandCount; }

            set { _workAccountBandCount = value; OnPropertyChanged("workAccountBandCount"); }
        }
        private bool _isChecked = false;
        public bool isChecked
        {
            get { return _isChecked; }

            set { _isChecked = value; OnPropertyChanged("isChecked"); }
        }
        /// <summary>
        /// Public field rather than a property, so it raises no notification; a new container is
        /// created with each account object.
        /// </summary>
        public CookieContainer cookies = new CookieContainer();

        private bool _isCert = false;
        public bool isCert
        {
            get { return _isCert; }

            set
            {
                // Setting the flag also rewrites displayWorkAccountState to one of two fixed
                // labels, and that property's notification fires before the one for isCert.
                // Assigning false therefore also replaces the initial waiting label.
                _isCert = value; if (_isCert) { displayWorkAccountState = "검증성공"; } else { displayWorkAccountState = "검증실패"; }
                OnPropertyChanged("isCert");
            }
        }

        private bool _isWorkSuccess = false;
        public bool isWorkSuccess
        {
            get { return _isWorkSuccess; }

            set
            {
                _isWorkSuccess = value;
                OnPropertyChanged("isWorkSuccess");
            }
        }

        /// <summary>
        /// Keeps its initial label only until isCert is first assigned; after that, every
        /// assignment to isCert overwrites it.
        /// </summary>
        private string _displayWorkAccountState = "검증대기";
        public string displayWorkAccountState
        {
            get { return _displayWorkAccountState; }

            set
            {
                _displayWorkAccountState = value;
                OnPropertyChanged("displayWorkAccountState");
            }
        }



        /// <summary>
        /// This list and workCntList are paired with single strings of similar name, workDelay and
        /// workCnt; the class does not check that the single value appears in its list.
        /// </summary>
        private ObservableCollection<string> _workDelayList = new ObservableCollection<string>();
        public ObservableCollection<string> workDelayList
        {
            get { return _workDelayList; }

            set { _workDelayList = value; OnPropertyChanged("workDelayList"); }
        }

        private string _workDelay;
        public string workDelay
        {
            get { return _workDelay; }
            set { _workDelay = value; OnPropertyChanged("workDelay"); }
        }

        private ObservableCollection<string> _workCntList = new ObservableCollection<string>();
        public ObservableCollection<string> workCntList
        {
            get { return _workCntList; }

            set { _workCntList = value; OnPropertyChanged("workCntList"); }
        }

        private string _workCnt;
        public string workCnt
        {
            get { return _workCnt; }
            set { _workCnt = value; OnPropertyChanged("workCnt"); }
        }

    }
}
