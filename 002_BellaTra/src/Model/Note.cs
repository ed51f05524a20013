/*
 * A task note holding a message, an optional file attachment and timestamps, which can draw itself
 * as a card bitmap for a list. Layout and painting are split. UpdateElementPositioning measures
 * text and fills the cached rectangles and LastRenderedWidth. DrawListItem paints from those
 * rectangles after GetPixelSize has refreshed them. The _Valid flag links the two: Invalidate and
 * the hover property clear it, so the next size request re-measures. FromJSON builds a note from
 * an API response.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BellaTra.Model.Base;
using System.Drawing;
using BellaTra.Exceptions;
using BellaTra.Properties;
using System.Windows.Forms;

namespace BellaTra.Model
{
    [Serializable]
    public class Note : DataObject, INote, IRenderableListItem
    {
        /// <summary>
        /// Subtracted from the card width, along with a 20 px margin, to get the message width, and
        /// used as the starting x of the attachment line.
        /// </summary>
        private const int pxTextLeftPadding = 42;
        private const int pxElementPadding = 10;
        private static Font fonNote = new Font("Calibri", 12);
        private static Font fonTime = new Font("Calibri", 8);
        private String strAttachmentLabel = "Attached: ";

        /// <summary>
        /// Layout rectangles filled by UpdateElementPositioning and UpdateAttachmentSizes and read
        /// while drawing; rcElementSize covers the whole card.
        /// </summary>
        private Rectangle rcElementMessageText;
        private Rectangle rcElementAttachmentLabel;
        private Rectangle rcElementFileName;
        private Rectangle rcElementSize;
               
        /*Rendering properties*/
        private bool _Valid = false;
        private bool _HoveringDeleteButton = false;
        /// <summary>
        /// Width of the last layout pass; GetPixelSize compares against it to decide whether to
        /// re-measure.
        /// </summary>
        private int LastRenderedWidth = 0;
        private ApiDateTime _TimeCreate = new ApiDateTime();
        private ApiDateTime _TimeLastChange = new ApiDateTime();

        /*Data properties*/
        private long _idCreator;
        private long _idTaskExt;
        private string _Message;
        private string _FileURL;
        private string _FileName;

        public bool Valid
        {
            get
            {
                return _Valid;
            }
        }

        /// <summary>
        /// Sizes the bitmap through GetPixelSize first, which re-runs layout when the width
        /// changed, so the rectangles used below match the bitmap. Text sits at x 52, right of the
        /// avatar drawn at (10, 10).
        /// </summary>
        public Bitmap DrawListItem(Size TargetBounds)
        {
            Size szReturn = GetPixelSize(TargetBounds.Width);
            Bitmap bmpBase = new Bitmap(szReturn.Width, szReturn.Height);
            Graphics gDraw = Graphics.FromImage(bmpBase);
            User Creator = GetUser(idCreator);

            SetGraphicSettings(gDraw);
            DrawBackground(gDraw);
            gDraw.DrawImage(Program.GetUserAvatar32(Creator.id, true), pxElementPadding, pxElementPadding);
            // A single-line, ellipsis-trimmed format shared by the name and the timestamp, so long
            // values stay on one line.
            StringFormat sfTrimming = new StringFormat(StringFormat.GenericDefault);
            sfTrimming.Trimming = StringTrimming.EllipsisCharacter;
            sfTrimming.FormatFlags = StringFormatFlags.NoWrap;    
            gDraw.DrawString(Creator.Fullname, fonNote, new SolidBrush(Color.FromArgb(66, 79, 133)), 
                new Rectangle(52, pxElementPadding, rcElementMessageText.Width, rcElementMessageText.Height), sfTrimming);
            gDraw.DrawString(Message, fonNote, new SolidBrush(Color.FromArgb(79, 79, 79)),
                rcElementMessageText);
            RenderAttachmentLine(gDraw);
            gDraw.DrawString(TimeCreate.ToFriendlyTimeAgo(), fonTime, new SolidBrush(Color.FromArgb(133, 133, 133)), new RectangleF(
                    52, fonNote.Height + rcElementMessageText.Height + 20, rcElementMessageText.Width - 20, 0), sfTrimming);
            return bmpBase;
        }
        public Size GetPixelSize(int TargetWidth = -1)
        {

            // Re-measures when the cache is invalid or a different explicit width is asked for; -1
            // reuses LastRenderedWidth. After a layout at 400, GetPixelSize(300) re-measures at
            // 300, while GetPixelSize(-1) returns the cached size. Before any layout
            // LastRenderedWidth is 0, so a -1 call measures at width 0.
            if (!Valid || ((LastRenderedWidth != TargetWidth) && (TargetWidth != -1)))
                UpdateElementPositioning(new Size(TargetWidth == -1 ? LastRenderedWidth : TargetWidth, 0));
            return new Size(rcElementSize.Width, rcElementSize.Height);
        }

        public bool MouseMove(int X, int Y)
        {
            return false;
        }

        public bool MouseClick(int X, int Y)
        {
            return false;
        }

        public void Invalidate()
        {
            _Valid = false;
        }

        private void DrawBackground(Graphics g)
        {
            // The fill is inset by one pixel and the border is drawn one pixel short of the far
            // edges, so both stay inside the bitmap.
            GDIHelper.FillRoundRect(g, new SolidBrush(Color.FromArgb(246, 249, 253)), rcElementSize.X + 1, rcElementSize.Y + 1, rcElementSize.Width - 3, rcElementSize.Height - 3, 3);
            GDIHelper.DrawRoundRect(g, new Pen(Color.FromArgb(209, 218, 234)), rcElementSize.X, rcElementSize.Y, rcElementSize.Width - 1, rcElementSize.Height - 1, 3);
        }

        private void UpdateElementPositioning(Size TargetBounds)
        {
            // The 1x1 bitmap exists only to get a Graphics for measuring; applying the same text
            // hint as drawing keeps measured and painted sizes in step.
            using (Graphics gPos = Graphics.FromImage(new Bitmap(1, 1)))
            {
                SetGraphicSettings(gPos);
                LastRenderedWidth = TargetBounds.Width;
                // The message box starts at x 52 below the name line and is 20 + 42 px narrower
                // than the card; at width 400 that leaves 338 px for wrapping.
                rcElementMessageText = new Rectangle(52, pxElementPadding + fonNote.Height + 5, TargetBounds.Width - 20 - pxTextLeftPadding, 0);
                Size szElementMessageText = gPos.MeasureString(Message, fonNote, rcElementMessageText.Width).ToSize();
                rcElementMessageText.Height = szElementMessageText.Height;
                if (HasAttachment())
                {
                    UpdateAttachmentSizes(gPos, szElementMessageText);
                    // The attachment line's height is folded into the message height, so the card
                    // total below grows by one note-font line plus 10 px.
                    szElementMessageText.Height += GetAttachmentLineHeight();
                }
                // Name line, time line, message (and attachment), plus three 10 px gaps. With font
                // heights of 20 and 14 and a 40 px message, that gives 20 + 14 + 40 + 30 = 104, or
                // 134 with an attachment.
                rcElementSize = new Rectangle(0, 0, TargetBounds.Width, fonNote.Height + fonTime.Height + szElementMessageText.Height + (pxElementPadding * 3));
                _Valid = true;
            }
        }

        private void SetGraphicSettings(Graphics g)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        }

        private bool RenderAttachmentLine(Graphics g) 
        {
            if (HasAttachment()) 
            {
                // Centres the attachment icon vertically on the file name line.
                int iTop = rcElementFileName.Top + ((rcElementFileName.Height - Resources.attachment_note.Height) / 2);
                g.DrawImage(Resources.attachment_note, 52, iTop);
                g.DrawString(strAttachmentLabel, fonNote, new SolidBrush(Color.FromArgb(133, 133, 133)),
                    new Rectangle(rcElementAttachmentLabel.Left, rcElementAttachmentLabel.Top, 0, 0));
                g.DrawString(FileName, fonNote, new SolidBrush(Color.FromArgb(133, 133, 133)),
                    new Rectangle(rcElementFileName.Left, rcElementFileName.Top, 0, 0));
                return true;
            }
            return false;
        }

        private int GetAttachmentLineHeight()
        {
            return fonNote.Height + pxElementPadding;
        }

        public bool HasAttachment()
        {
            // Both a non-blank file name and a non-blank URL are needed; if either is missing, the
            // attachment line is neither measured nor drawn.
            return ((!String.IsNullOrWhiteSpace(FileName)) && (!String.IsNullOrWhiteSpace(FileURL)));
        }

        private void UpdateAttachmentSizes(Graphics gPos, Size szElementMessageText)
        {
            int iLeft = pxTextLeftPadding + Resources.attachment_note.Width + 20;
            // The attachment line starts where the card would end without it, which is why
            // UpdateElementPositioning adds its height afterwards.
            int iTop = (fonNote.Height + fonTime.Height + szElementMessageText.Height + (pxElementPadding * 3));
            rcElementAttachmentLabel = new Rectangle(new Point(iLeft, iTop), gPos.MeasureString(strAttachmentLabel, fonNote).ToSize());
            iLeft += rcElementAttachmentLabel.Width;
            rcElementFileName = new Rectangle(new Point(iLeft, iTop), gPos.MeasureString(FileName, fonNote).ToSize());
        }

        private static User GetUser(long idIndex)
        {
            User user;
            // Unknown creator ids produce a fresh User with only the placeholder first name.
            if (Program.p.Users.ContainsKey(idIndex))
            {
                user = Program.p.Users[idIndex];
            }
            else
            {
                user = new User();
                user.Firstname = "(deleted user)";
                return user;
            }
            return user;
        }

        private bool HoveringDeleteButton
        {
            get
            {
                return _HoveringDeleteButton;
            }
            set
            {
                // Only a real change clears _Valid, so repeated hover updates with the same value
                // keep the cached layout.
                if (!(_HoveringDeleteButton == value))
                {
                    _HoveringDeleteButton = value;
                    _Valid = false;
                }
            }
        }
        public long idCreator
        {
            get
            {
                return _idCreator;
            }
            set
            {
                _idCreator = value;
            }
        }

        public long idTaskExt
        {
            get
            {
                return _idTaskExt;
            }
            set
            {
                _idTaskExt = value;
            }
        }

        public String Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
            }
        }

        public String FileURL
        {
            get
            {
                return _FileURL;
            }
            set
            {
                _FileURL = value;
            }
        }

        public String FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }

        public ApiDateTime TimeCreate
        {
            get
            {
                return _TimeCreate;
            }
            set
            {
                _TimeCreate = value;
            }
        }

        public ApiDateTime TimeLastChange
        {
            get
            {
                return _TimeLastChange;
            }
            set
            {
                _TimeLastChange = value;
            }
        }
       
        public Note()
        {
            BasicInitialization();
        }

        public Note(String Message)
        {
            BasicInitialization();
            this.Message = Message;
        }

        /// <summary>
        /// Only FileName is set; FileURL stays unset, so HasAttachment is false for such a note
        /// until a URL is assigned.
        /// </summary>
        public Note(String Message, String LocalFileAttachment)
        {
            BasicInitialization();
            this.Message = Message;
            this.FileName = LocalFileAttachment;
        }

        public static Note FromJSON(string JSONString)
        {
            try
            {
                var obj = JObject.Parse(JSONString);
                
                // The object initializer runs after the constructor, so the creator id from the
                // JSON replaces the current user's id set by BasicInitialization.
                return new Note()
                {
                    id = ApiHelper.IdFromToken(obj.SelectToken("note.id_note")),
                    idCreator = ApiHelper.IdFromToken(obj.SelectToken("note.id_creator")),
                    idTaskExt = ApiHelper.IdFromToken(obj.SelectToken("note.id_task_ext")),
                    Message = ApiHelper.StringFromToken(obj.SelectToken("note.message")),
                    FileURL = ApiHelper.StringFromToken(obj.SelectToken("note.file_url")),
                    FileName = ApiHelper.StringFromToken(obj.SelectToken("note.file_name")),
                    TimeCreate = ApiHelper.DateFromToken(obj.SelectToken("note.time_create")),
                    TimeLastChange = ApiHelper.DateFromToken(obj.SelectToken("note.time_lastchange")),
                    Deleted = ApiHelper.FlagFromToken(obj.SelectToken("note.deleted"))
                };
            }
            catch (Exception ex)
            {
                // Any failure, from malformed JSON to an error in a token helper, is rethrown as
                // ParseException with the original kept as inner exception.
                throw new ParseException("Cannot Parse Note from JSON -- " + ex.Message, ex);
            }
        }

        

        private void BasicInitialization()
        {
            // New notes default to the current user as creator.
            idCreator = Program.p.Self.id;
        }

        private bool Refresh()
        {
            return Controllers.TaskController.RefreshNote(this);
        }

        public void SetId(long NewId)
        {
            id = NewId;
        }

        public override string ToString()
        {
            // When the creator is unknown, only the bare message is returned, without the
            // placeholder name that GetUser would supply.
            if (Program.p.Users.ContainsKey(idCreator))
                return Program.p.Users[idCreator].Fullname + ": " + Message;
            else
                return Message;
        }
    }
}
