/*
 * Carries an id and a caption as read-only event data. Both are set only in the constructor and
 * have no setter.
 */
using System;

namespace Glass
{
    public class ExecFunctionEventArgs : EventArgs
    {
        private string _id;
        private string _caption;
        public string ID
        {
            get { return _id; }
        }
        public string Caption
        {
            get { return _caption; }
        }
        public ExecFunctionEventArgs(string id,string caption)
        {
            _id = id;
            _caption = caption;
        }
    }
}
