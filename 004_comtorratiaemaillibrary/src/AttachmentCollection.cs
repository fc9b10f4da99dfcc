/*
 * Holds mail attachments and disposes each one as it leaves the collection, whether it is removed,
 * overwritten, cleared, or the collection itself is disposed. Null entries are rejected on insert
 * and on replace. Only code in this assembly can create an instance, because the constructor is
 * internal.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Mail;
using System.Net.Mime;

namespace com.torratia.emaillibrary
{
    public sealed class AttachmentCollection : Collection<Attachment>, IDisposable
    {

        /// <summary>
        /// Set on the first Dispose call, so later calls do nothing.
        /// </summary>
        private bool _isDisposed;

        internal AttachmentCollection()
        {
        }

        protected override void ClearItems()
        {
            foreach (Attachment item in Items)
            {
                item.Dispose();
            }

            base.ClearItems();
        }

        public void Dispose()
        {
            if (!_isDisposed)
            {
                _isDisposed = true;

                foreach (var item in Items)
                {
                    item.Dispose();
                }

                Clear();
            }
        }

        protected override void InsertItem(int index, Attachment item)
        {
            if (null == item)
            {
                throw new ArgumentNullException("item");
            }

            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];

            item.Dispose();

            base.RemoveItem(index);
        }

        protected override void SetItem(int index, Attachment item)
        {
            if (null == item)
            {
                throw new ArgumentNullException("item");
            }

            // The outgoing attachment is disposed before the new one takes its slot, so callers
            // must not keep using it afterwards.
            this[index].Dispose();

            base.SetItem(index, item);
        }

    }
}
