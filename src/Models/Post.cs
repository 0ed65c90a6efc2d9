/*
 * Bindable description of one post to publish: its title, content, image folder and count, link
 * path and a selection flag. Most setters store the value and raise a change notification under
 * the property's own name. The images themselves sit in a plain list of PostImage entries.
 */
using System.Collections.Generic;

namespace 밴드등록기.Models
{
    public class Post : ObservableObject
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

        private string _postTitle;
        public string postTitle
        {
            get { return _postTitle; }
            set { _postTitle = value; OnPropertyChanged("postTitle"); }
        }

        private string _postContent ;
        public string postContent
        {
            get { return _postContent; }
            set { _postContent = value; OnPropertyChanged("postContent"); }
        }

        /// <summary>
        /// Public List field, so adding images raises no notification, and postImageCnt, a string
        /// that starts at "0", is not updated from it here.
        /// </summary>
        public List<PostImage> postImageList = new List<PostImage>();

        private string _postImageFolderPath = string.Empty;
        public string postImageFolderPath
        {
            get { return _postImageFolderPath; }
            set { _postImageFolderPath = value; OnPropertyChanged("postImageFolderPath"); }
        }

        private string _postImageCnt = "0";
        public string postImageCnt
        {
            get { return _postImageCnt; }
            set { _postImageCnt = value; OnPropertyChanged("postImageCnt"); }
        }

        private string _postLinkPath = string.Empty;
        public string postLinkPath
        {
            get { return _postLinkPath; }
            set { _postLinkPath = value; OnPropertyChanged("postLinkPath"); }
        }

        private bool _isChecked = false;
        public bool isChecked
        {
            get { return _isChecked; }
            // Notifies through RaisePropertyChanged rather than the OnPropertyChanged used by
            // every other setter in this class.
            set { _isChecked = value; this.RaisePropertyChanged("isChecked"); }
        }

    }
}
