/*
 * Holds four bindable colour strings for two tab gradients, post and backup, and each property
 * raises a change notification when set. Default returns all four to Transparent, and SetFocus
 * paints one tab's pair with a fixed start and end colour.
 */
namespace 밴드등록기.Works
{
    public class Gradi : ObservableObject
    {
        private string _postTabGradientStart = "Transparent";
        public string postTabGradientStart
        {
            get
            {
                return this._postTabGradientStart; 
            }
            set
            {
                _postTabGradientStart = value;
                this.RaisePropertyChanged("postTabGradientStart"); 
            }
        }

        private string _postTabGradientEnd  = "Transparent" ;

        public string postTabGradientEnd
        {
            get
            {
                return this._postTabGradientEnd; 
            }
            set
            {
                _postTabGradientEnd = value; 
                this.RaisePropertyChanged("postTabGradientEnd");
            }
        }
          
        private string _backUpTabGradientStart = "Transparent";
        public string backUpTabGradientStart
        {
            get
            {
                return this._backUpTabGradientStart; 
            }
            set
            {
                _backUpTabGradientStart = value; 
                this.RaisePropertyChanged("backUpTabGradientStart");
            }
        }


        private string _backUpTabGradientEnd = "Transparent";

        public string backUpTabGradientEnd
        {
            get
            {
                return this._backUpTabGradientEnd; 
            }
            set
            {
                _backUpTabGradientEnd = value; 
                this.RaisePropertyChanged("backUpTabGradientEnd");
            }
        }

        public void Default()
        {
           
            // The chained assignment runs right to left, so backUpTabGradientEnd is set first and
            // four notifications fire.
            this.postTabGradientStart = this.postTabGradientEnd = this.backUpTabGradientStart = this.backUpTabGradientEnd = "Transparent";

        }

        /// <summary>
        /// Only "post" and "backup" change anything, and neither case clears the other tab. Call
        /// Default first when only one tab should look selected. The chosen tab gets start #3b3d4c
        /// and end #469656.
        /// </summary>
        public void SetFocus(string type)
        {
            switch (type)
            {
                case "post":
                    this.postTabGradientStart = "#3b3d4c"; this.postTabGradientEnd = "#469656";
                    break;
                case "backup":
                    this.backUpTabGradientStart = "#3b3d4c"; this.backUpTabGradientEnd = "#469656";
                    break;

            }
        }
    }
}
