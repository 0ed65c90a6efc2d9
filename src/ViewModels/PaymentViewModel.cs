/*
 * Backs the payment page, where the user picks a subscription period and pays by bank deposit or
 * by card. The page shows a price and a new expiry date, both worked out from
 * Module_Main.Product_Price and Module_Main.EndDateTime. Init must run before the page is shown,
 * to load the bank account and reset the form. MonthChangeCommand recomputes price and date after
 * the period changes. PayCommand either opens Win_ZeroPayView for a card or calls
 * ApiHelper.BankPay for a deposit. Pay holds "1" for deposit and "0" for card, and IsFirst holds
 * "1" or "0" to mirror Module_Main.IsFirst.
 */
using 밴드등록기.Helper;
using 밴드등록기.Utils;
using 밴드등록기.Windows;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace 밴드등록기.ViewModels
{
    public class PaymentViewModel : ObservableObject, IPageViewModel
    {
        public string Name
        {
            get { return "PaymentViewModel"; }
        }

        public MainWindowViewModel mainWindowModel { get; set; } = null;

        #region UI element

        /// <summary>
        /// Each entry ends in the "개월" suffix. The commands strip that suffix before int.Parse to
        /// get the month count.
        /// </summary>
        ObservableCollection<String> _PeriodList = new ObservableCollection<String> {
            "1개월",
            "3개월",
            "6개월",
            "12개월"
        };

        string _Pay = "1";
        string _BuyName = "";
        string _Period = "1개월";
        string _Date = DateTime.Now.ToString("yyyy-MM-dd");
        string _BankHolder = "";
        string _BankInfo = "";
        string _IsFirst = "";
        /// <summary>
        /// Starts as the raw product price string with no thousands separators, until Init or
        /// MonthChangeCommand replaces it with a formatted value.
        /// </summary>
        string _Price = Module_Main.Product_Price;

        #region Command
        ICommand _DepositCommand;
        ICommand _CardCommand;
        ICommand _PayCommand;
        ICommand _MonthChangeCommand;
        #endregion

        #endregion

        #region Constructor
        public PaymentViewModel(MainWindowViewModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }
        #endregion

        #region Public
        public ICommand DepositCommand
        {
            get
            {
                if (_DepositCommand == null)
                    _DepositCommand = new RelayCommand(param => Pay = "1");
                return _DepositCommand;
            }
        }
        public ICommand CardCommand
        {
            get
            {
                if (_CardCommand == null)
                    _CardCommand = new RelayCommand(param => Pay = "0");
                return _CardCommand;
            }
        }
        public ICommand PayCommand
        {
            get
            {
                if (_PayCommand == null)
                    _PayCommand = new RelayCommand(param => StartPay());
                return _PayCommand;
            }
        }
        public ICommand MonthChangeCommand
        {
            get
            {
                if (_MonthChangeCommand == null)
                    _MonthChangeCommand = new RelayCommand(param =>
                    {
                        // Multiplies the month count by the product price, divides by 1.1 and
                        // formats with thousands separators. For example, Period "3개월" and
                        // Product_Price "11000" give 33000 / 1.1 = 30000, shown as "30,000".
                        // Period must hold one of the list entries here, or int.Parse throws.
                        Price = ((int.Parse(Period.Replace("개월", string.Empty)) * int.Parse(Module_Main.Product_Price)) / 1.1).ToString("#,###");
                        // The new expiry counts from whichever is later, now or the current end
                        // date, and adds 30 days per month. For example, 3 months adds 90 days to
                        // that starting point.
                        if (DateTime.Compare(DateTime.Now, DateTime.Parse(Module_Main.EndDateTime)) >= 0)
                        {
                            Date = DateTime.Now.AddDays((30 * int.Parse(Period.Replace("개월", string.Empty)))).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            Date = DateTime.Parse(Module_Main.EndDateTime).AddDays((30 * int.Parse(Period.Replace("개월", string.Empty)))).ToString("yyyy-MM-dd");
                        }
                    });
                return _MonthChangeCommand;
            }
        }

        public ObservableCollection<string> PeriodList
        {
            get
            {
                return _PeriodList;
            }
            set
            {
                _PeriodList = value;
                OnPropertyChanged("PeriodList");
            }
        }
        public string Pay
        {
            get
            {
                return _Pay;
            }
            set
            {
                _Pay = value;
                RaisePropertyChanged("Pay");
            }
        }
        public string BuyName
        {
            get
            {
                return _BuyName;
            }
            set
            {
                _BuyName = value;
                RaisePropertyChanged("BuyName");
            }
        }
        public string Period
        {
            get
            {
                return _Period;
            }
            set
            {
                _Period = value;
                RaisePropertyChanged("Period");
            }
        }
        public string Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
                RaisePropertyChanged("Date");
            }
        }
        public string BankHolder
        {
            get
            {
                return _BankHolder;
            }
            set
            {
                _BankHolder = value;
                RaisePropertyChanged("BankHolder");
            }
        }
        public string BankInfo
        {
            get
            {
                return _BankInfo;
            }
            set
            {
                _BankInfo = value;
                RaisePropertyChanged("BankInfo");
            }
        }
        public string IsFirst
        {
            get
            {
                return _IsFirst;
            }
            set
            {
                _IsFirst = value;
                RaisePropertyChanged("IsFirst");
            }
        }
        public string Price
        {
            get
            {
                return _Price;
            }
            set
            {
                _Price = value;
                RaisePropertyChanged("Price");
            }
        }
        /// <summary>
        /// For a first-time user, Period becomes "-1" and Date is left as it was. Otherwise the
        /// period resets to one month and Date gets 30 days added from the later of now and the end
        /// date. In both cases Price becomes a single product price divided by 1.1, for example
        /// "11000" gives "10,000".
        /// </summary>
        public void Init()
        {
            BankHolder = Module_Main.bankInformation.account_holder;
            BankInfo = Module_Main.bankInformation.bank_name + " " + Module_Main.bankInformation.account_number;
            BuyName = "";
            IsFirst = Module_Main.IsFirst ? "1" : "0";
            if (IsFirst == "1")
                Period = "-1";

            Pay = "1";
            Price = (int.Parse(Module_Main.Product_Price) / 1.1).ToString("#,###");
            if (IsFirst == "0")
            {
                Period = "1개월";
                if (DateTime.Compare(DateTime.Now, DateTime.Parse(Module_Main.EndDateTime)) >= 0)
                {
                    Date = DateTime.Now.AddDays(30).ToString("yyyy-MM-dd");
                }
                else
                {
                    Date = DateTime.Parse(Module_Main.EndDateTime).AddDays(30).ToString("yyyy-MM-dd");
                }
            }
        }
        #endregion
        #region Private 
        /// <summary>
        /// Card ("0") opens Win_ZeroPayView modally over the main window. It passes no arguments
        /// for a first-time user, and otherwise the month count and the price with its commas
        /// removed. Deposit first requires a depositor name, then parses the month count and price
        /// the same way. So with Period "-1" the month count passed is -1, and a price of "30,000"
        /// becomes 30000.
        /// </summary>
        private void StartPay()
        {
            if (Pay == "0")
            {
                
                if (IsFirst == "1")
                {
                    Win_ZeroPayView win = new Win_ZeroPayView();
                    win.Owner = Module_Main._mainWindow;
                    win.ShowDialog();
                }
                else
                {
                    Win_ZeroPayView win = new Win_ZeroPayView(int.Parse(Period.Replace("개월", string.Empty)), int.Parse(Price.Replace(",", string.Empty)));
                    win.Owner = Module_Main._mainWindow;
                    win.ShowDialog();
                }

            }
            else
            {
                if (string.IsNullOrEmpty(BuyName))
                {
                    Module_Main.ShowMessageBox("", "입금자명을 입력해주세요.");
                    return;
                }
                
                ApiHelper.BankPay(int.Parse(Period.Replace("개월", string.Empty)), int.Parse(Price.Replace(",", string.Empty)));
            }
        }
        #endregion
    }
}
