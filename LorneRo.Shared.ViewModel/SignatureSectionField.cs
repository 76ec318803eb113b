/*
 * Holds a drawn signature as PNG bytes, kept in memory and also stored as an attachment file
 * referenced by FormField.SignatureFile. Reading the value starts a background load of that
 * attachment when nothing is cached, and the loaded bytes raise change notifications on the UI
 * thread. Writing the value replaces the file and saves it in the background. A signature counts
 * as present from 200 bytes upward. ApprovalSignatureSectionField also fills an empty date field
 * in the same parent once signed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using File = VelteVik.Data.Storage.Model.File;

namespace LorneRo.Shared.ViewModel
{
    public class SignatureSectionField : SectionFieldBase<byte[]>
    {
        byte[] _signatureBytes = new byte[0];

        public string HasSignature
        {
            get
            {
                // Returns "Signed" for 200 or more bytes and an empty string otherwise, including
                // for the empty initial array.
                return _signatureBytes?.Length >= 200 ? "Signed" : "";
            }
        }

        public override string DisplayValue
        {
            get
            {
                return FormField.SignatureFile?.GetUIReference();
            }
        }

        Task _getAttachment;

        /// <summary>
        /// Returns the cached bytes at once; while they are empty and a file is linked, a
        /// background task fetches the attachment, so the first read typically returns an empty
        /// array and the notifications follow later.
        /// </summary>
        protected override byte[] GetTypedValue()
        {
            File signatureFile = FormField?.SignatureFile;
            if (signatureFile != null && _signatureBytes.Length == 0)
            {
                _getAttachment = Task.Run(() =>
                {
                    ProcessAttachment(signatureFile, ProjectStateContainer.GetAttachment(signatureFile));
                });
            }

            return _signatureBytes;
        }

        /// <summary>
        /// Null or empty downloads are ignored and leave the cache as it was; otherwise the file's
        /// Length is set from the downloaded bytes.
        /// </summary>
        protected void ProcessAttachment(File signatureFile, byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                _signatureBytes = bytes;
                signatureFile.Length = _signatureBytes?.Length;
                App.RunOnUi(() =>
                {
                    OnPropertyChanged("TypedValue");
                    OnPropertyChanged("HasSignature");
                    OnPropertyChanged("DisplayValue");
                });
            }
        }

        /// <summary>
        /// Creates a fresh file record named "Signature.png" with a PNG content type and a null
        /// MD5, and saves it on a background task without waiting for the result.
        /// </summary>
        protected override void SetTypedValue(byte[] value)
        {
            _signatureBytes = value;
            OnPropertyChanged("HasSignature");
            FormField.SignatureFile = new File().ApplyData(value);
            FormField.SignatureFile.Name = "Signature.png";
            FormField.SignatureFile.ContentType = "image/png";
            FormField.SignatureFile.DataMD5 = null;
            var file = FormField.SignatureFile;
            Task.Run<bool>(() => ProjectStateContainer.SaveAttachment(file, value));
        }

        /// <summary>
        /// A one-byte value replaces the stored file before the base clear; being under 200 bytes,
        /// it reads as unsigned.
        /// </summary>
        public override void Clear()
        {
            if (FormField.SignatureFile != null)
            {
                SetTypedValue(new byte[1]);
            }
            base.Clear();
        }

        /// <summary>
        /// Emptying the cache makes the next value read fetch the attachment again.
        /// </summary>
        public override void Reset()
        {
            _signatureBytes = new byte[0];
            base.Reset();
            OnPropertyChanged("HasSignature");
        }

        /// <summary>
        /// Waits on a pending attachment fetch before deciding that the signature is missing. A
        /// non-blank file Type also counts as a value.
        /// </summary>
        public override bool FieldHasValue()
        {
            if (FormField.SignatureFile != null)
            {
                var hasValue = TypedValue?.Length >= 200;
                if (!hasValue && _getAttachment != null && !_getAttachment.IsCompleted)
                {
                    _getAttachment.Wait();
                    hasValue = TypedValue?.Length >= 200;
                }

                return !string.IsNullOrWhiteSpace(FormField?.SignatureFile?.Type) || hasValue;
            }
            return false;
        }

    }

    public class ApprovalSignatureSectionField : SignatureSectionField
    {
        /// <summary>
        /// After a signed value is stored, the first CT_DATE sibling in the parent gets the current
        /// time, unless it already holds a date.
        /// </summary>
        protected override void SetTypedValue(byte[] value)
        {
            base.SetTypedValue(value);
            if (FieldHasValue())
            {
                var date = Parent.Items.FirstOrDefault(item => item.Field.ControlType == FieldBase.ControlTypes.CT_DATE) as DateSectionField;
                    
                if (date != null)
                {
                    if (!date.TypedValue.HasValue)
                    {
                        date.TypedValue = DateTimeOffset.Now;
                    }
                }
            }
        }
    }
}
