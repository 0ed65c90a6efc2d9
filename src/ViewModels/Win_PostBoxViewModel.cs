/*
 * Edits one Post, or a new one when none is given. Its fields are copied into bindable properties.
 * Choosing an image folder replaces the image list with that folder's image files. Save checks
 * that the title and content are not empty and creates and registers a Post if needed. It then
 * copies the fields back, stores the post in JsonController.postJObject under its tick, saves the
 * JSON and updates each account's "idx : title" entry. The window closes only after a successful
 * save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using 밴드등록기.Models;
using 밴드등록기.Utils;

namespace 밴드등록기.ViewModels
{
    /// <summary>
    /// 문서 작성/수정 창. 게시글이 주어지지 않으면 새 문서
    /// </summary>
    public class Win_PostBoxViewModel : ObservableObject
    {
        /// <summary>
        /// Extensions are compared after ToLower, so ".JPG" also matches; GetExtension includes the
        /// leading dot.
        /// </summary>
        private static readonly string[] imageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        private PostWorkViewModel postWorkViewModel;
        private Post post;

        private string _postTitle = string.Empty;
        private string _postContent = string.Empty;
        private string _postImageFolderPath = string.Empty;
        private string _postImageCnt = "0";

        private ICommand _SelectImageFolderCommand;
        private ICommand _SaveCommand;
        private ICommand _CloseCommand;

        /// <summary>
        /// Replaced as a whole by SelectImageFolder and handed to the post by Save.
        /// </summary>
        public List<PostImage> postImageList = new List<PostImage>();

        public Win_PostBoxViewModel(PostWorkViewModel postWorkViewModel, Post post = null)
        {
            this.postWorkViewModel = postWorkViewModel;
            this.post = post;

            if (post != null)
            {
                postTitle = post.postTitle;
                postContent = post.postContent;
                postImageFolderPath = post.postImageFolderPath;
                // ToList makes a new list, so choosing another folder before saving does not touch
                // the post's list.
                postImageList = post.postImageList.ToList();
                postImageCnt = post.postImageCnt;
            }
        }

        public string postTitle
        {
            get { return _postTitle; }
            set { _postTitle = value; OnPropertyChanged("postTitle"); }
        }

        public string postContent
        {
            get { return _postContent; }
            set { _postContent = value; OnPropertyChanged("postContent"); }
        }

        public string postImageFolderPath
        {
            get { return _postImageFolderPath; }
            set { _postImageFolderPath = value; OnPropertyChanged("postImageFolderPath"); }
        }

        public string postImageCnt
        {
            get { return _postImageCnt; }
            set { _postImageCnt = value; OnPropertyChanged("postImageCnt"); }
        }

        public ICommand SelectImageFolderCommand
        {
            get
            {
                if (_SelectImageFolderCommand == null)
                    _SelectImageFolderCommand = new RelayCommand(param => SelectImageFolder());
                return _SelectImageFolderCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param => Save());
                return _SaveCommand;
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                    _CloseCommand = new RelayCommand(param => Module_Main.WindowClose(Module_Main._writeWindow));
                return _CloseCommand;
            }
        }

        /// <summary>
        /// 이미지 폴더 선택. 폴더 안의 이미지 파일이 첨부 이미지가 됨
        /// </summary>
        private void SelectImageFolder()
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Cancelling keeps the previous folder and images.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                postImageFolderPath = dialog.SelectedPath;
                // GetFiles lists only the top level of the folder, without subfolders. For
                // example, a.JPG, b.png and notes.txt give 2 images and postImageCnt "2".
                postImageList = Directory.GetFiles(dialog.SelectedPath)
                    .Where(file => imageExtensions.Contains(Path.GetExtension(file).ToLower()))
                    .Select(file => new PostImage { fileName = Path.GetFileName(file), fileFullPath = file })
                    .ToList();
                postImageCnt = postImageList.Count.ToString();
            }
        }

        /// <summary>
        /// 문서 저장 (POST.json) 후 계정별 문서 선택 목록 갱신
        /// </summary>
        private void Save()
        {
            // IsNullOrEmpty lets a title made only of spaces through; the same holds for the
            // content below.
            if (string.IsNullOrEmpty(postTitle))
            {
                Module_Main.ShowMessageBox(string.Empty, "제목을 입력해주세요.");
                return;
            }

            if (string.IsNullOrEmpty(postContent))
            {
                Module_Main.ShowMessageBox(string.Empty, "내용을 입력해주세요.");
                return;
            }

            if (post == null)
            {
                post = new Post();
                // The tick becomes the post's key in postJObject, so each new post gets its own
                // entry.
                post.tick = DateTime.Now.Ticks.ToString();
                // The number follows the list size; with 3 posts already in the list the new one
                // gets idx "4". It is added now and filled in by the assignments below.
                post.idx = (postWorkViewModel.postList.Count + 1).ToString();
                postWorkViewModel.postList.Add(post);
            }

            post.postTitle = postTitle;
            post.postContent = postContent;
            post.postImageFolderPath = postImageFolderPath;
            // From here the post and this view model share the same list object.
            post.postImageList = postImageList;
            post.postImageCnt = postImageCnt;

            // LoadWork가 읽는 키 그대로 저장
            JArray postImages = new JArray();
            foreach (PostImage image in postImageList)
            {
                postImages.Add(new JObject { { "fileFullPath", image.fileFullPath }, { "fileName", image.fileName } });
            }

            // Assigning by tick replaces an existing entry, so editing a post overwrites it
            // instead of adding a copy.
            JsonController.postJObject[post.tick] = new JObject
            {
                { "postTitle", post.postTitle },
                { "postContent", post.postContent },
                { "postImageCnt", post.postImageCnt },
                { "postImageFolderPath", post.postImageFolderPath },
                { "postImages", postImages }
            };
            JsonController.SavePostJson();

            // 계정별 문서 선택 목록은 WorkReady가 읽는 "idx : 제목" 형식
            // 저장한 문서 항목만 바꿈 (새 문서는 추가): 다른 문서를 고른 계정의 선택은 그대로
            string entry = post.idx + " : " + post.postTitle;
            // idx is one-based while list positions are zero-based. For example, idx "2" gives
            // position 1 and replaces the second entry. A new idx "4" on a 3-entry list gives
            // position 3, which is not below the count, so the entry is appended.
            int at = int.Parse(post.idx) - 1;
            foreach (WorkAccount work in postWorkViewModel.workList)
            {
                if (at < work.displayContentList.Count)
                    work.displayContentList[at] = entry;
                else
                    work.displayContentList.Add(entry);
            }

            // Reached only after both checks pass; a failed check returns earlier and keeps the
            // window open.
            Module_Main.WindowClose(Module_Main._writeWindow);
        }
    }
}
