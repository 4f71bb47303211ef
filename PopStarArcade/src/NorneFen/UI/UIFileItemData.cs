/*
 * Binds a grid item to one entry of its UIFileList: indices below the directory count pick a
 * directory and later ones a file, e.g. 3 directories and index 4 give fileList.fileList[1].
 */
using System.IO;
using UnityEngine;

namespace NorneFen.UI
{
    public class UIFileItemData : UIGridItemData
    {
        public UIFileList fileList;
        public FileInfo fileInfo;
        public DirectoryInfo directoryInfo;

        protected override void InitItem()
        {
            fileList = mGrid as UIFileList;
            var index = GetIndex();

            directoryInfo = null;
            fileInfo = null;

            if (index < fileList.directoryList.Count) {
                directoryInfo = fileList.directoryList[index];
                return;
            }

            index -= fileList.directoryList.Count;
            // An index past both lists leaves both fields null.
            if (index < fileList.fileList.Count) {
                fileInfo = fileList.fileList[index];
            }
        }
    }
}
