// Stand-in for the native share sheet (NativeShareNamespace.NativeShare), which needs a phone: it
// checks the file to share is there, logs the subject, text and file, and calls the callback back
// with the result and the target the user chose.
using System.IO;
using UnityEngine;

namespace NativeShareNamespace
{
    public class NativeShare
    {
        public enum ShareResult { Unknown, Shared, NotShared }
        public delegate void ShareResultCallback(ShareResult result, string shareTarget);

        string file, subject, text;
        ShareResultCallback callback;

        public NativeShare AddFile(string filePath) { file = filePath; return this; }
        public NativeShare SetSubject(string value) { subject = value; return this; }
        public NativeShare SetText(string value) { text = value; return this; }
        public NativeShare SetCallback(ShareResultCallback value) { callback = value; return this; }

        public void Share()
        {
            bool there = file != null && File.Exists(file);
            Debug.Log("[share sheet] subject: " + subject + " | text: " + text + " | file: " + file + (there ? " (" + new FileInfo(file).Length + " bytes)" : " (missing)"));
            callback?.Invoke(there ? ShareResult.Shared : ShareResult.NotShared, there ? "stand-in share sheet" : null);
        }
    }
}
