/*
 * Bindable record of one band entry, holding its number, name and member count as strings plus a
 * selection flag; each setter stores the value and then raises a change notification under the
 * property's own name.
 */
namespace 밴드등록기.Models
{
    public class Band : ObservableObject
    {
        private string _no;
        public string no
        {
            get { return _no; }
            set { _no = value; OnPropertyChanged("no"); }
        }

        private string _name;
        public string name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("name"); }
        }

        private string _memberCnt;
        public string memberCnt
        {
            get { return _memberCnt; }
            set { _memberCnt = value; OnPropertyChanged("memberCnt"); }
        }

        private bool _isChecked = false;
        public bool isChecked
        {
            get { return _isChecked; }

            set { _isChecked = value; OnPropertyChanged("isChecked"); }
        }
    }
}
