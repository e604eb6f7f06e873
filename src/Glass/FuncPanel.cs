/*
 * Hosts child forms inside this panel, keyed by an id string. AddForm embeds a form as a
 * borderless child that fills the panel and records it in _forms. FindForm, FrontForm and DeleForm
 * look the id up in that list. Each public method takes _mutex at its start and releases it before
 * each of its returns, so the list and the Controls collection change together. The mutex is
 * closed when the control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kingstar.Core;
using System.Threading;

namespace Glass
{
    public partial class FuncPanel : UserControl
    {
        private Mutex _mutex; //互斥量


        /// <summary>
        /// Entries are searched in insertion order, and AddForm does not check for an existing id,
        /// so with duplicates the first match wins.
        /// </summary>
        public List<FuncForm> _forms = new List<FuncForm>();

        public FuncPanel()
        {
            InitializeComponent();
            _mutex = new Mutex();
        }

        public void AddForm(string name, string id, Control instance)
        {
            _mutex.WaitOne();
            
            //新建开窗
            _forms.Add(new FuncForm(name, id, instance));

            Form f = (Form)instance;
            instance.Visible = true;
            instance.Dock = DockStyle.Fill;
            // A form has to stop being top-level before it can be added to another control's
            // Controls collection.
            f.TopLevel = false;
            f.FormBorderStyle = FormBorderStyle.None;
            this.Controls.Add(instance);
            instance.BringToFront();
            
            _mutex.ReleaseMutex();
        }

        public bool FindForm(string id)
        {
            _mutex.WaitOne();
            
            for (int i=0; i<_forms.Count; i++)
            {
                if (_forms[i]._id.Equals(id))
                {
                    _mutex.ReleaseMutex();
                    return true;
                }
            }
            
            _mutex.ReleaseMutex();
            return false;
        }

        public bool FrontForm(string id)
        {
            _mutex.WaitOne();
            
            for (int i=0; i<_forms.Count; i++)
            { 
                if(_forms[i]._id.Equals(id))
                {
                    int index = this.Controls.IndexOf(_forms[i]._instance);
                    this.Controls[index].Visible = true;
                    this.Controls[index].BringToFront();

                    _mutex.ReleaseMutex();
                    return true;
                }
            }
            
            _mutex.ReleaseMutex();
            return false;
        }

        public bool DeleForm(string id)
        {
            _mutex.WaitOne();
            
            for (int i = 0; i < _forms.Count; i++)
            {
                if (_forms[i]._id.Equals(id))
                {
                    int index = this.Controls.IndexOf(_forms[i]._instance);
                    // The control is removed before the list entry, which keeps the two
                    // collections in step.
                    this.Controls.RemoveAt(index);
                    _forms.RemoveAt(i);

                    _mutex.ReleaseMutex();
                    return true;
                }
            }
            
            _mutex.ReleaseMutex();
            return false;
        }
    }
}
