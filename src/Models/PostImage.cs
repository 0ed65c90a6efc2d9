/*
 * Plain holder for one image's file name and full path, both starting empty.
 */
using System;

namespace 밴드등록기.Models
{
    public class PostImage
    {
        public String fileName = string.Empty;
        public String fileFullPath = string.Empty;
    }
}
