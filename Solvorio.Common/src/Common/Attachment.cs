/*
 * Turns a file, a stream or a scanned page into an in-memory attachment and stores it in an
 * Attachment table. The static Load takes the name and extension from the path and resolves a size
 * limit. It reads the bytes through LoadData, checks image dimensions, re-encodes oversized images
 * as JPEG and then builds a thumbnail. The stored bytes are fetched from the database on first
 * read of Data, and the dataLoaded flag shared by Data, the LoadData methods and Save decides
 * whether Save writes the Data column. Images, PDF documents and thumbnails created here belong to
 * the instance: each is disposed when replaced and again in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using Microsoft.Win32;
using Solvorio.Resource;

namespace Solvorio.Common
{
    #region Attachment

    /// <summary>
    /// پيوست
    /// </summary>
    public partial class Attachment : IDisposable {
      /// <summary>
      /// True once data holds the bytes to use, whether read from the database or loaded locally;
      /// Save writes the Data column for an existing row only while this is true.
      /// </summary>
      private bool dataLoaded = false;
      /// <summary>
      /// Backing store for Data; stays null until it is loaded or assigned.
      /// </summary>
      private byte[] data = null;
      /// <summary>
      /// Encoded thumbnail bytes, JPEG or GIF from SetThumbnail or PNG from the file-icon path,
      /// written to the ThumbData column.
      /// </summary>
      private byte[] thumbData = null;
      /// <summary>
      /// Last Image or PdfDocument built by GetObject; it is disposed when GetObject runs again and
      /// in Dispose.
      /// </summary>
      private object _object = null;
      /// <summary>
      /// Scaled thumbnail bitmap, held as object and cast to Image where used; ThumbData is its
      /// encoded form.
      /// </summary>
      private object thumbnail = null;
      /// <summary>
      /// Thumbnail centered on a ThumbImageSize canvas; rebuilt, and the old one disposed, on each
      /// GetThumbImage call.
      /// </summary>
      private Image thumbImage = null;

        #region STATIC_METHODS

        /// <summary>
        /// بارگذاري
        /// </summary>
        /// <param name="xFileName">نام فايل</param>
        /// <param name="xMaxFileSize">حداكثر اندازه فايل</param>
        /// <returns></returns>
        public static Attachment Load(string xFileName, long xMaxFileSize = 0)
        {
            // Passing Size.Empty skips the dimension check in the main overload.
            return Attachment.Load(xFileName, Size.Empty, null, xMaxFileSize);
        }

        /// <summary>
        /// بارگذاري
        /// </summary>
        /// <param name="xFileName">نام فايل</param>
        /// <param name="xMaxImageSize">حداكثر اندازه تصوير</param>
        /// <param name="xDataStream">جريان داده</param>
        /// <param name="xMaxFileSize">حداكثر اندازه فايل</param>
        /// <returns></returns>
        public static Attachment Load(string xFileName, Size xMaxImageSize, Stream xDataStream = null, long xMaxFileSize = 0)
        {
          // ID 0 marks the attachment as new, so Save inserts it rather than updating.
          Attachment result = new Attachment { ID = 0, Name = xFileName };

          // The name keeps only the part after the last backslash or slash and before the last dot, so
          // "c:\a\b.tar.gz" gives Name "b.tar" and extension ".gz".
          result.Name = xFileName.Substring(xFileName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
          result.Name = result.Name.Contains(".") ? result.Name.Substring(0, result.Name.LastIndexOf('.')) : result.Name;

          // The extension is taken from the full path and lowercased, so "A.JPG" gives ".jpg" and
          // maps to Jpeg in Type; a path with no dot gives null, which Type treats as Other.
          result.FileExtension = xFileName.Contains(".") ? xFileName.Substring(xFileName.LastIndexOf('.')).ToLower() : null;

            // Zero means no limit was given, so the configured parameter is used and multiplied by
            // 1024; a setting of 500 gives 512000 bytes.
            if (xMaxFileSize == 0)
                xMaxFileSize = Param.GetIntParam("AttachmentMaxSize", true) * 1024;

            if (xMaxFileSize == 0) // default is 2MB
                xMaxFileSize = 0x200000;            

            if (xDataStream != null)
                result.LoadData(xDataStream);
            else
                result.LoadData(xFileName);


            // The dimension check runs only for image types and only when a maximum size was
            // passed.
            if (result.IsImage && xMaxImageSize != Size.Empty)
            {
                // GetObject decodes Data into an Image that this using block disposes after the
                // check.
                using (System.Drawing.Image img = (System.Drawing.Image) result.GetObject())
                {
                    if (img != null && img.Size.Width > xMaxImageSize.Width ||  img.Size.Height > xMaxImageSize.Height)
                        throw new Exception("ابعاد تصوير بزرگتر از حد مجاز {0} است".Translate(
                          xMaxImageSize.Width.ToString() + "x" + xMaxImageSize.Height.ToString()
                        ));
                }
            }
            // An image larger than the byte limit is re-encoded as JPEG through LoadImage, which
            // also changes the extension to ".jpg" and rebuilds the thumbnail.
            if (result.Data != null && result.Data.Length > xMaxFileSize && result.IsImage)
            {
                using (System.Drawing.Image img = (System.Drawing.Image) result.GetObject())
                {
                    if (img != null)
                        result.LoadImage(img);
                }
            }
            // LoadData read the stream to its end, so it is rewound before LoadThumbnail decodes
            // the same stream again.
            if (xDataStream != null)
                xDataStream.Position = 0;
            result.LoadThumbnail(xFileName, xDataStream);

            return result;
        }

        /// <summary>
        /// بارگذاري
        /// </summary>
        /// <param name="xFileName">نام فايل</param>
        /// <param name="xDataStream">جريان داده</param>
        /// <returns></returns>
        public static Attachment Load(string xFileName, System.IO.Stream xDataStream)
        {
            // Delegates with no dimension limit and the default file-size resolution.
            return Attachment.Load(xFileName, Size.Empty, xDataStream);
        }

        /// <summary>
        /// دريافت تصوير
        /// </summary>
        /// <param name="Handle">شناسه صفحه پنجره</param>
        /// <param name="tempFileName">نام فايل</param>
        /// <returns></returns>
        public static Attachment AquireImage(IntPtr Handle, string tempFileName)
        {
            // Delegates with Size.Empty, so the scanned image has no dimension limit.
            return AquireImage(Handle, tempFileName, Size.Empty);
        }

        /// <summary>
        /// دريافت تصوير 
        /// </summary>
        /// <param name="Handle">شناسه صفحه پنجره</param>
        /// <param name="tempFileName">نام فايل</param>
        /// <param name="MaxImageSize">حداكثر اندازه تصوير</param>
        /// <returns></returns>
        public static Attachment AquireImage(System.IntPtr Handle, string tempFileName, Size MaxImageSize)
        {
          // The TWAIN calls below need this DLL in the application's base directory, so its
          // absence is reported before any scanner call is made.
          if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "TWAIN32d.DLL"))
            throw new Exception("فايل TWAIN32d.DLL در مسير برنامه موجود نيست".Translate());

          Attachment tAtt = null;
          // The ".jpg" suffix makes Load set the extension to ".jpg", so the scan is treated as a
          // Jpeg image and gets an image thumbnail.
          tempFileName += ".jpg";
          try
          {
				    // The user is asked to pick a source only when TWAIN_IsAvailable returns more
				    // than 1.
				    if(AttachmentAPI.Twain32.TWAIN_IsAvailable() > 1)
				    {
				        AttachmentAPI.Twain32.TWAIN_SelectImageSource(Handle.ToInt32());
				    }
            // Any nonzero result counts as failure; it and any exception from the TWAIN calls are
            // rethrown as one translated scanner error that keeps the original as inner exception.
            if (AttachmentAPI.Twain32.TWAIN_AcquireToFilename(Handle.ToInt32(), tempFileName) != 0)
              throw new Exception("");
          }
          catch (Exception e)
          {
            throw new Exception("اسكنر نصب نشده است".Translate(), e);
          }

          // The temporary scan file is deleted in finally, so it is removed even when Load rejects
          // the image.
          try
          {
            tAtt = Attachment.Load(tempFileName, MaxImageSize, null);
          }
          finally
          {
            if (File.Exists(tempFileName))
              File.Delete(tempFileName);
          }
          return tAtt;
        }

        /// <summary>
        /// تنظيم فايل
        /// </summary>
        /// <param name="ParamName">نام پارامتر</param>
        /// <param name="FileName">نام فايل</param>
        public static void SetFile(string ParamName, string FileName)
        {
            // A plain file is stored through the image path with no dimension limit; non-image
            // files skip the dimension and re-encoding steps inside Load.
            SetImage(ParamName, FileName, Size.Empty);
        }

        /// <summary>
        /// تنظيم تصوير
        /// </summary>
        /// <param name="ParamName">نام پارامتر</param>
        /// <param name="FileName">نام فايل</param>
        /// <param name="MaxImageSize">حداكثر اندازه تصوير</param>
        public static void SetImage(string ParamName, string FileName, Size MaxImageSize)
        {
            // Named files are kept in the list loaded with ID -1 and found by name, so one entry
            // exists for each parameter name.
            AttachmentList tAttachments = AttachmentList.Load(-1);
            Attachment tAtt = tAttachments.Get(ParamName);
            if (tAtt == null)
                tAtt = tAttachments.NewAttachment();

            // The byte limit is passed as 0x200000, so Load does not consult the configured
            // parameter here.
            tAtt.LoadFromImage(FileName, MaxImageSize, 0x200000);
            // LoadFromImage copied the file's own name, so it is reset to the parameter name that
            // GetFile and SetImage look up later.
            tAtt.Name = ParamName;
            tAttachments.Save();
        }

        /// <summary>
        /// دريافت فايل
        /// </summary>
        /// <param name="ParamName">نام پارامتر</param>
        /// <returns></returns>
        public static System.IO.Stream GetFile(string ParamName)
        {
            // Returns null when no attachment with this name exists in list -1; otherwise Data may
            // be read from the database here.
            Attachment tAtt = AttachmentList.Load(-1).Get(ParamName);
            if (tAtt == null)
                return null;
            return new MemoryStream(tAtt.Data);
        }

        /// <summary>
        /// دريافت تصوير
        /// </summary>
        /// <param name="ParamName">نام پارامتر</param>
        /// <returns></returns>
        public static Image GetImage(string ParamName)
        {
            System.IO.Stream tStream = Attachment.GetFile(ParamName);
            if (tStream == null)
                return null;

            // Image.FromStream needs its stream to stay open for the image's lifetime, so the
            // stream is left open here and the caller owns the returned image.
            return Image.FromStream(tStream);
        }

        #endregion

        #region NON_STATIC_METHODS

        /// <summary>
        /// سازنده
        /// </summary>
        public Attachment() {
          this.dataLoaded = false;
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// شناسه پيوست
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// فهرست پيوست
        /// </summary>
        public AttachmentList List { get; set; }

        /// <summary>
        /// نام پيوست
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// پسوند فايل
        /// </summary>
        public string FileExtension { get; set; }

        /// <summary>
        /// هش محتوا
        /// </summary>
        public string ContentHash { get; set; }

        /// <summary>
        /// نوع داده
        /// </summary>
        public EAttachmentType Type {
          // The exact, case-sensitive extension picks the type; a null or unlisted extension, such
          // as ".xlsx", falls through to Other.
          get {
            EAttachmentType result = EAttachmentType.Other;
            switch(this.FileExtension) {
              case ".bmp": result = EAttachmentType.Bmp; break;
              case ".jpg": case ".jpeg": result = EAttachmentType.Jpeg; break;
              case ".gif": result = EAttachmentType.Gif; break;
              case ".tif": case ".tiff": result = EAttachmentType.Tif; break;
              case ".png": result = EAttachmentType.Png; break;
              case ".doc": result = EAttachmentType.Doc; break;
              case ".txt": case ".config": result = EAttachmentType.Txt; break;
              case ".docx": result = EAttachmentType.Docx; break;
              case ".xls": result = EAttachmentType.Xls; break;
              case ".rtf": result = EAttachmentType.Rtf; break;
              case ".pdf": result = EAttachmentType.Pdf; break;
              case ".xml": result = EAttachmentType.Xml; break;
              case ".zip": result = EAttachmentType.Zip; break;
              case ".rar": result = EAttachmentType.Rar; break;
              case ".html": result = EAttachmentType.Html; break;
            }
            return result;
          } // get {
        } // public EAttachmentType Type

        /// <summary>
        /// عنوان نوع
        /// </summary>
        public string TypeTitle {
          get {
            switch(this.Type) {
              case EAttachmentType.Doc :
              case EAttachmentType.Docx : return "Word Document";
              case EAttachmentType.Xls : return "Excel Document";
              case EAttachmentType.Txt : return "Text file";
              case EAttachmentType.Bmp : return "Bitmap file";
              case EAttachmentType.Rtf : return "Rich Text file";
              case EAttachmentType.Pdf : return "Portable Document file";
              case EAttachmentType.Jpeg :
              case EAttachmentType.Gif :
              case EAttachmentType.Tif :
              case EAttachmentType.Png :
              case EAttachmentType.Xml :
              case EAttachmentType.Html :
              case EAttachmentType.Zip :
              // These titles come from the enum name, so Jpeg gives "Jpeg file" and Png gives "Png
              // file".
              case EAttachmentType.Rar : return this.Type.ToString() + " file";
            }
            return "Other";
          } // get {
        } // public string TypeTitle

        /// <summary>
        /// نوع رسانه
        /// </summary>
        public string MediaType {
          get {
            switch(this.Type) {
              case EAttachmentType.Doc :
              case EAttachmentType.Docx :
              case EAttachmentType.Xls :
              case EAttachmentType.Rtf :
              case EAttachmentType.Pdf :
              case EAttachmentType.Zip :
              case EAttachmentType.Rar :
                // The media type is built from the enum name, so Pdf gives "Application/Pdf" and
                // Zip gives "Application/Zip".
                return "Application/" + this.Type.ToString();

              case EAttachmentType.Txt : return "Text/Plain";
              case EAttachmentType.Xml :
              case EAttachmentType.Html :
                return "Text/" + this.Type.ToString();

              case EAttachmentType.Bmp :
              case EAttachmentType.Jpeg :
              case EAttachmentType.Gif :
              case EAttachmentType.Tif :
              case EAttachmentType.Png :
                // Jpeg gives "Image/Jpeg"; the casing follows the enum names, not lowercase MIME
                // spelling.
                return "Image/" + this.Type.ToString();

            }
            return "Application/x-binary";
          } // get {
        } // public string MediaType {

        /// <summary>
        /// مشخص كننده نوع آفيس
        /// </summary>
        public bool IsOfficeDocument {
          // Relies on EAttachmentType acting as bit flags: the result is true when Type shares any
          // bit with the OfficeDocument value.
          get { return (this.Type & EAttachmentType.OfficeDocument) != 0; }
        } // public bool IsOfficeDocument {

        /// <summary>
        /// مشخص كننده فايل متني
        /// </summary>
        public bool IsTextFile {
          get { return (this.Type & EAttachmentType.Txt) != 0; }
        } // public bool IsTextFile {

        /// <summary>
        /// مشخص كننده تصوير
        /// </summary>
        public bool IsImage {
          // True when Type shares a bit with the Image value; Load, GetObject, LoadThumbnail and
          // Save's callers branch on this.
          get { return (this.Type & EAttachmentType.Image) != 0; }
        } // public bool IsImage {

        /// <summary>
        /// مشخص كننده فايل پي دي اف
        /// </summary>
        public bool IsPDF {
          get { return (this.Type & EAttachmentType.Pdf) != 0; }
        } // public bool IsPDF {

        /// <summary>
        /// عنوان اندازه داده
        /// </summary>
        public string DataSizeText {
          get {
						// Reading Data here can trigger the database load; null data counts as 0
						// bytes. Examples: 500 gives "500 B", 1536 gives "1.5 KB" and 3145728
						// gives "3 MB".
						int dataSize = this.Data?.Length ?? 0;
						return string.Format("{0} {1}",
							dataSize < 1024 ? dataSize : 
							dataSize < 1024 * 1024 ? Math.Round((double)dataSize / 1024, 2) :
							Math.Round((double)dataSize / (1024 * 1024), 2),
							dataSize < 1024 ? "B" : 
							dataSize < 1024 * 1024 ? "KB" :
							"MB");
          }
        } // public string DataSizeText {

        /// <summary>
        /// داده
        /// </summary>
        public byte[] Data {
          // The first read queries the Attachment row by ID on the shared AttDatabase connection
          // and caches the result; later reads return the cache until Data or one of the load
          // methods replaces it. A missing row leaves data null but still marks it loaded.
          get {
            if (this.dataLoaded)
              return this.data;
            try {
              Attachment.AttDatabase.Cnn.Open();
              SqlServer.SqlCommand command = new SqlServer.SqlCommand("Select Data From Attachment Where ID=" + this.ID.ToString(), Attachment.AttDatabase.Cnn);
              this.data = (byte[])command.ExecuteScalar();
              this.dataLoaded = true;
            }
            finally {
              // The shared connection is closed in finally, so it is not left open after a failed
              // query.
              Attachment.AttDatabase.Cnn.Close();
            }
            return this.data;
          } // get {
          set {
            // Assigning a different array marks it as loaded so Save writes it; assigning the same
            // array reference clears the flag, and the next read fetches from the database again.
            this.dataLoaded = this.data != value;
            this.data = value;
          } // set {
        } // public byte[] Data {

        /// <summary>
        /// برچسب
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// داده تصوير
        /// </summary>
        public byte[] ThumbData {
          get { return this.thumbData; }
          // A bitmap copy is made so the decoding stream can be closed; once a thumbnail exists,
          // later assignments change only the bytes, not the thumbnail image.
          set {
            this.thumbData = value;
            if (this.thumbnail == null && this.thumbData != null)
              using (MemoryStream memory = new MemoryStream(this.thumbData)) {
                using (Image img = Image.FromStream(memory))
                  this.thumbnail = new Bitmap(img);
              }
          } // set {
        } // public byte[] ThumbData {

        /// <summary>
        /// مقدار
        /// </summary>
        public object GetObject() {
          // Closes whatever stream the other overload hands back; for images that stream is null
          // and stays open inside the Image.
          MemoryStream mem;
          this.GetObject(out mem);
          if (mem != null)
            mem.Close();
          mem?.Dispose();

          return this._object;
        }


        /// <summary>
        /// Get Image Object and Memory Stream
        /// </summary>
        /// <param name="memoryStream">Memory Stream</param>
        /// <returns>Image Object</returns>
        public object GetObject(out MemoryStream memoryStream) {
          memoryStream = null;
          // Only images and PDFs are decoded; for any other type the current _object, possibly
          // null, is returned unchanged.
          if (this.IsImage || this.IsPDF) {
            // The previous object is disposed on every call, so an object returned by an earlier
            // call becomes unusable.
            if (this._object != null)
              ((IDisposable)this._object).Dispose();

            memoryStream = new MemoryStream(this.Data);

            try {
                // The stream is passed to Image.FromStream or PdfDocument.Load, which read from it
                // after this call, so it is not disposed here.
                this._object =
                  this.IsImage ? (object)System.Drawing.Image.FromStream(memoryStream) :
                  this.IsPDF ? (object)PdfiumViewer.PdfDocument.Load(memoryStream) :
                  null;

            }
            finally {
              // Image streams stay open for the image's lifetime and are returned as null, while PDF
              // streams stay open and are returned to the caller, who must dispose them.
              if (this.IsImage) {
                memoryStream = null;
              }
            }
          }
          return this._object;
        }

        /// <summary>
        /// تصوير بند انگشت
        /// </summary>
        /// <returns></returns>
        public Image GetThumbImage() {
            // Returns null until SetThumbnail, LoadThumbnail or the ThumbData setter has produced
            // a thumbnail.
            if (this.thumbnail == null)
                return null;

            // The previous composed image is disposed, so callers must not keep an image from an
            // earlier call.
            if (this.thumbImage != null)
                this.thumbImage.Dispose();

            this.thumbImage = new Bitmap(ThumbImageSize.Width, ThumbImageSize.Height);
            Graphics graphics = Graphics.FromImage(this.thumbImage);
            // Horizontally centered; the vertical gap is divided by 1.7, so a 100x60 thumbnail on
            // a 100x100 canvas gets x 0 and y round(40/1.7) = 24, sitting below center.
            int x = (int)Math.Round((double)((float)ThumbImageSize.Width - (float)((Image)this.thumbnail).Width) / 2f);
            int y = (int)Math.Round((double)((float)ThumbImageSize.Height - (float)((Image)this.thumbnail).Height) / 1.7);
            graphics.DrawImageUnscaled((Image)this.thumbnail, new Point(x, y));
            return this.thumbImage;
        }


        /// <summary>
        /// بارگذاري داده
        /// </summary>
        /// <param name="xFileName">نام فايل</param>
        public void LoadData(string xFileName) {
          // Opens the file read-only and reads it whole through the stream overload; the stream is
          // closed even if reading fails.
          FileStream fs = new FileStream(xFileName, FileMode.Open, FileAccess.Read);
          try {
            this.LoadData(fs);
          }
          finally {
            fs.Close();
            fs.Dispose();
          }
        }

        /// <summary>
        /// بارگذاري تصوير
        /// </summary>
        /// <param name="img">تصوير </param>
        public void LoadImage(System.Drawing.Image img) {
          // Re-encodes any image as JPEG and sets the extension to ".jpg", so Type becomes Jpeg
          // for the rest of the object's use.
          using (Bitmap aBitmap = new Bitmap(img)) {
            using (MemoryStream memory = new MemoryStream()) {
              aBitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Jpeg);
              this.FileExtension = ".jpg";
              this.data = memory.ToArray();
            }
          #region Create new thumbnail 
            // SetThumbnail disposes the bitmap it is given, so aBitmap is already disposed when
            // this using block ends; because the extension was changed first, the thumbnail is
            // encoded as JPEG.
            this.SetThumbnail(aBitmap);
          #endregion
          // Marks the new JPEG bytes as loaded so Save writes them instead of keeping the stored
          // column.
          this.dataLoaded = true;
          } // using (Image aBitmap = new Bitmap(img)) {
        } // public void LoadImage(Image img) {

        /// <summary>
        /// بارگذاري داده
        /// </summary>
        /// <param name="data">داده</param>
        public void LoadData(byte[] data) {
            // Replaces the bytes and marks them loaded, so they are never overwritten by a
            // database read and are written by Save.
            this.data = data;
            this.dataLoaded = true;
        }

        /// <summary>
        /// بارگذاري داده
        /// </summary>
        /// <param name="stream">جريان داده</param>
        public void LoadData(System.IO.Stream stream) {
          // The buffer is sized from stream.Length, so the stream must support Length; reading
          // starts at its current position.
          byte[] bData = new byte[stream.Length];
          // Each Read continues at the next offset until the buffer is full or the stream returns
          // no more data.
          int offset = 0;
          while (offset < bData.Length) {
            int count = stream.Read(bData, offset, bData.Length - offset);
            if (count <= 0)
              break;
            offset += count;
          }
          this.LoadData(bData);
        } // public void LoadData(System.IO.Stream stream) {

        /// <summary>
        /// تنظيم بند انگشت
        /// </summary>
        /// <param name="img">تصوير</param>
        public void SetThumbnail(Image img) {
            try {
                #region Create new thumbnail 
                // Scales by the longer side to fit ThumbImageSize without enlarging: 400x200 gives
                // 100x50, 150x300 gives 50x100, and 60x40 stays 60x40; a square takes the else
                // branch.
                int iWidth = img.Width, iHeight = img.Height;
                if (iWidth > iHeight) {
                    iWidth = Math.Min(ThumbImageSize.Width, iWidth);
                    iHeight = (int)Math.Round((double)(iHeight * ((float)iWidth / (float)img.Width)));
                }
                else {
                    iHeight = Math.Min(ThumbImageSize.Height, iHeight);
                    iWidth = (int)Math.Round((double)(iWidth * ((float)iHeight / (float)img.Height)));
                }

                if (this.thumbnail != null) ((IDisposable)this.thumbnail).Dispose();
                this.thumbnail = new Bitmap(iWidth, iHeight);
                Graphics.FromImage((Image)this.thumbnail).DrawImage(img, 0, 0, iWidth, iHeight);
                #endregion
            }
            finally {
                // The source image is disposed in finally even when scaling fails, so callers must
                // not use it after this call.
                img.Dispose();
            }

            #region Load Image To Object Image
            using (MemoryStream memory = new MemoryStream()) {
                // The thumbnail is redrawn onto a fresh bitmap and encoded, as GIF when Type is
                // Gif and as JPEG otherwise, to replace thumbData.
                Bitmap mb = new Bitmap(((Image)this.thumbnail).Width, ((Image)this.thumbnail).Height);
                Graphics.FromImage(mb).DrawImage((Image)this.thumbnail, 0, 0);

                ImageFormat fmt = ImageFormat.Jpeg;
                if (this.Type == EAttachmentType.Gif) fmt = ImageFormat.Gif;

                mb.Save(memory, fmt);
                this.thumbData = memory.ToArray();
                mb.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// بارگذاري بند انگشت
        /// </summary>
        /// <param name="xFileName">نام فايل</param>
        /// <param name="xDataStream">جريان داده</param>
        public void LoadThumbnail(string xFileName, System.IO.Stream xDataStream = null) {
          // Images are decoded from the stream when one is given and otherwise from the file; each
          // branch replaces both the thumbnail and thumbData.
          if (this.IsImage) {
            using (Image img = xDataStream != null ? Image.FromStream(xDataStream) : Image.FromFile(xFileName)) {
              this.SetThumbnail(img);
            }
          }
          else if (this.IsPDF) {
            // Failures while opening or rendering the PDF are swallowed, leaving any earlier
            // thumbnail in place.
            try {
              using (PdfiumViewer.PdfDocument pdf = xDataStream != null ? PdfiumViewer.PdfDocument.Load(xDataStream) : PdfiumViewer.PdfDocument.Load(xFileName)) {
                // The first page, index 0, is rendered and passed to SetThumbnail, which scales it
                // and disposes it.
                using (Image img = pdf.Render(0, 400, 565.6f, false)) {
                  this.SetThumbnail(img);
                }
              }
            }
            catch (Exception) {
            }
          }
          else {
            using (MemoryStream memory = new MemoryStream()) {
              #region Load Image To Memory with Image Format and Convert To Byte
              // Other types use the icon associated with the file name, so this depends on
              // xFileName even when the data came from a stream; the icon is stored as PNG.
              Icon fIcon = AttachmentAPI.AssociatedIcon.GetFileIcon(xFileName);
              Bitmap bmp = fIcon.ToBitmap();
              bmp.Save(memory, ImageFormat.Png);
              if (this.thumbnail != null) ((IDisposable)this.thumbnail).Dispose();
              this.thumbnail = bmp;
              this.thumbData = memory.ToArray();
              fIcon.Dispose();
              #endregion
            }
          }
        } // public void LoadThumbnail(string xFileName, System.IO.Stream xDataStream = null) {


        /// <summary>
        /// بارگذاري از فايل
        /// </summary>
        /// <param name="xFileName">نام فايل</param>
        /// <param name="xMaxFileSize">حداكثر اندازه فايل</param>
        public void LoadFromFile(string xFileName, long xMaxFileSize = 0x200000) {
            // Same as LoadFromImage with no dimension limit.
            this.LoadFromImage(xFileName, Size.Empty, xMaxFileSize);
        }

        /// <summary>
        /// بارگذاري از تصوير
        /// </summary>
        /// <param name="xFileName">نام فايل</param>
        /// <param name="xMaxImageSize">حداكثر اندازه تصوير</param>
        /// <param name="xMaxFileSize">حداكثر اندازه فايل</param>
        public void LoadFromImage(string xFileName, Size xMaxImageSize, long xMaxFileSize = 0x200000) {
            // Loads into a temporary attachment and copies its results, so this instance keeps its
            // ID, List and ContentHash and Save updates the existing row.
            Attachment tAttachment = Attachment.Load(xFileName, xMaxImageSize, null, xMaxFileSize);
            this.Name = tAttachment.Name;
            this.FileExtension = tAttachment.FileExtension;
            // The thumbnail bitmap is shared with the temporary attachment rather than copied.
            this.thumbnail = tAttachment.thumbnail;
            this.thumbData = tAttachment.thumbData;
            this.Data = tAttachment.Data;
            // Forces the flag after the Data setter, which may have cleared it, so Save always
            // writes the new bytes.
            this.dataLoaded = true;
        }

        /// <summary>
        /// ذخيره فايل
        /// </summary>
        /// <param name="xFileName">نام فايل</param>
        public void SaveToFile(string xFileName) {
          // FileMode.Create truncates an existing file.
          FileStream fs = new FileStream(xFileName, FileMode.Create);
          try {
            // Reading Data here loads the bytes from the database if needed; the loop then copies
            // from the cached field.
            long totalSize = this.Data.Length;
            while (fs.Length < totalSize) {
              // Writes in blocks of at most int.MaxValue bytes, using the growing file length as
              // the offset; arrays below that size are written in one pass.
              int size = (int)Math.Min((long)int.MaxValue, totalSize - fs.Length);
              byte[] dataBlock = new byte[size];
              Array.Copy(this.data, fs.Length, dataBlock, (long)0, (long)size);
              fs.Write(dataBlock, 0, size);
              fs.Flush();
            }
          }
          finally {
            fs.Close();
            fs.Dispose();
          }
        }

        /// <summary>
        /// مشخص كننده جديد بودن
        /// </summary>
        public bool IsNew {
            // ID 0 is set by Load and replaced by Save after the insert.
            get { return this.ID == 0; }
        }

        /// <summary>
        /// ذخیره سازی
        /// </summary>
        /// <param name="xTrans">تراکنش</param>
        public void Save(SqlServer.SqlTransaction xTrans) {
          // Runs inside the caller's transaction and uses its connection, which must already be
          // open.
          SqlServer.SqlCommand command = new SqlServer.SqlCommand();
          command.Connection = xTrans.Connection;
          command.Transaction = xTrans;

          // A missing thumbnail is stored as DBNull.
          command.Parameters.Add(new MySqlConnector.MySqlParameter("@ThumbData", MySqlConnector.MySqlDbType.LongBlob)).Value = (object)this.ThumbData ?? System.DBNull.Value;
          // The Data parameter is added only when the text below references it: on insert, or on
          // update when the bytes are loaded.
          if (this.IsNew || this.dataLoaded)
            command.Parameters.Add(new MySqlConnector.MySqlParameter("@Data", MySqlConnector.MySqlDbType.LongBlob)).Value = this.data;
          command.Parameters.Add(new MySqlConnector.MySqlParameter("@Name", MySqlConnector.MySqlDbType.VarChar)).Value = this.Name;
          command.Parameters.Add(new MySqlConnector.MySqlParameter("@FileExtension", MySqlConnector.MySqlDbType.VarChar)).Value = this.FileExtension ?? "";
          command.Parameters.Add(new MySqlConnector.MySqlParameter("@ContentHash", MySqlConnector.MySqlDbType.VarChar)).Value = this.ContentHash ?? "";

          // The new ID comes from the NewObjectID stored procedure's return value for the class
          // name "Attachment".
          if (this.IsNew) {
            SqlServer.SqlCommand newID = new SqlServer.SqlCommand("NewObjectID", xTrans.Connection, xTrans) {
              CommandType = System.Data.CommandType.StoredProcedure, Parameters =
              {
                new MySqlConnector.MySqlParameter("@ClassName", "Attachment"),
                new MySqlConnector.MySqlParameter("@NewID", MySqlConnector.MySqlDbType.Int32)
              }
            };
            newID.Parameters["@NewID"].Direction = System.Data.ParameterDirection.ReturnValue;
            newID.ExecuteNonQuery();
            int nNewID = System.Convert.ToInt32(newID.Parameters["@NewID"].Value);

            // ID and ListID are formatted into the text, so List must be set for a new attachment;
            // the other values go through parameters.
            command.CommandText = string.Format(@"Insert Into Attachment ( ID, ListID, Name, FileExtension, ContentHash, ThumbData, Data) 
                    Values(
                        {0}, 
                        {1}, 
                        @Name, 
                        @FileExtension, 
                        @ContentHash, 
                        @ThumbData, 
                        @Data)",
              nNewID,
              this.List.ID
            );
            command.ExecuteNonQuery();

            // Reads the row back by the new ID and stores it, so IsNew becomes false and later
            // saves update.
            command.CommandText = "Select ID From Attachment Where ID=" + nNewID.ToString();
            this.ID = System.Convert.ToInt32(command.ExecuteScalar());
          }
          else {
            // ListID is updated only when List has a positive ID, and Data only when loaded. With
            // List.ID 5 the text begins "ListID=5,". Reading Data also sets dataLoaded, so an
            // attachment whose data was only read rewrites it.
            command.CommandText = string.Format(@"Update Attachment Set 
                    {0}
                    Name=@Name, 
                    FileExtension=@FileExtension,
                    ContentHash=@ContentHash,
                    ThumbData=@ThumbData
                    {1}
                    Where ID={2}",
              this.List?.ID > 0 ? string.Format("ListID={0}," , this.List.ID) : "",
              this.dataLoaded ? ", Data=@Data" : "",
              this.ID);
            command.ExecuteNonQuery();
          }
        }

        /// <summary>
        /// آزاد سازي منابع مصرفی
        /// </summary>
        public void Dispose() {
            // Releases the thumbnail, the composed thumbnail and the last decoded object; the byte
            // arrays are left as they are.
            if (this.thumbnail != null) ((IDisposable)this.thumbnail).Dispose();
		        if (this.thumbImage != null) this.thumbImage.Dispose();
            if (this._object != null) ((IDisposable)this._object).Dispose();
        }

        /// <summary>
        /// اندازه بند انگشت
        /// </summary>
        public static Size ThumbImageSize = new Size(100, 100);
        #endregion
    }
    #endregion
}
