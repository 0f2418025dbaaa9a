/*
 * Draws a borderless, top-most balloon window with a title, an optional icon, wrapped content and
 * an optional close button, with its tail pointing at a screen point. ShowAt stores the text and
 * icon type and calls CalculateLayout to size the header, content and close-button rectangles. It
 * then calls SetPosition, which picks the tail side from the screen working area, builds the
 * outline path and window region, and moves the window so the tail tip lands on the point. The
 * mouse handlers write a shared state field that OnMouseUp and DrawCloseButton read. If a timeout
 * is set, a timer waits, fades the opacity, then calls Disappear. Layout must run before
 * positioning, because SetPosition reads and offsets the rectangles that CalculateLayout produces.
 */
namespace System
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Drawing.Imaging;
  using System.Windows.Forms;
  using System.Runtime.InteropServices;
  public class BalloonTip : Form
  {
    #region Windows Messages
    private const int WM_MOUSEFIRST = 0x0200;
    private const int WM_MOUSEMOVE = 0x0200;
    private const int WM_LBUTTONDOWN = 0x0201;
    private const int WM_LBUTTONUP   = 0x0202;
    private const int WM_LBUTTONDBLCLICK = 0x0203;
    private const int WM_RBUTTONDOWN = 0x0204;
    private const int WM_RBUTTONUP   = 0x0205;
    private const int WM_RBUTTONDBLCLICK = 0x0206;
    private const int WM_MBUTTONDOWN = 0x0207;
    private const int WM_MBUTTONUP   = 0x0208;
    private const int WM_MBUTTONDBLCLICK = 0x0209;
    #endregion
    #region Mouse Key Flags
    private const int MK_LBUTTON = 0x1;
    private const int MK_RBUTTON = 0x2;
    private const int MK_SHIFT = 0x4;
    private const int MK_CONTROL = 0x8;
    private const int MK_MBUTTON = 0x10;
    private const int MK_XBUTTON1 = 0x20;
    private const int MK_XBUTTON2 = 0x40;
    #endregion
    private const int SW_SHOWNOACTIVATE = 4;
    #region Members and Accessors
    /// <summary>
    /// ShowAt, Disappear and the mouse handlers set these values; OnMouseUp acts only after
    /// Pressed, and painting checks only CloseButtonHover.
    /// </summary>
    private enum BalloonState
    {
      Closed,
      Activated,
      IsShown,
      Pressed,
      CloseButtonHover,
      CaptionHover,
      ContentHover,
      Closing
    }

    private BalloonState state;
    private Icon userDefinedIcon = null;
    private BalloonTipIconType iconType;
    private Bitmap closeButtonImage = null;
    /// <summary>
    /// Set from ShowAt until Disappear; mouse-up and mouse-leave reset the state to IsShown only
    /// while it is true.
    /// </summary>
    private bool showing = false;
    private string content;
    private string title;
    private SolidBrush brush;
    private Pen borderPen;
    private Color colorBackground;
    private Color colorBorder;
    private Color colorText;
    private GraphicsPath balloonPath;
    private Region balloonRegion;
    private Font fontTitle;
    private Font fontTitleDefault;
    private Font fontContent;
    private StringFormat titleFormat;
    private StringFormat contentFormat;
    private int timeoutMilliseconds;
    private bool showCloseButton;
    /// <summary>
    /// False during the initial timeout wait; the first timer tick sets it and switches the timer
    /// to short fade steps.
    /// </summary>
    private bool fading;
    /// <summary>
    /// Client-area rectangles computed by CalculateLayout; SetPosition shifts all four down by
    /// tailSize when the tail is drawn on top.
    /// </summary>
    private Rectangle balloonBounds;
    private Rectangle contentBounds;
    private Rectangle titleBounds;
    private Rectangle closeButtonBounds;
    /// <summary>
    /// Client coordinates of the tail tip; SetPosition subtracts them from the requested point to
    /// place the window.
    /// </summary>
    private int tipX;
    private int tipY;
    private int maxContentWidth;
    private int padding;
    private int cornerRadius;
    private int tailSize;
    private System.Windows.Forms.Timer timer;
    /// <summary>
    /// An EventHandler you can add to be notified of the balloon being clicked.
    /// </summary>
    public event EventHandler BalloonClick;
    /// <summary>
    /// An EventHandler you can add to be notified of the balloon close button being clicked.
    /// </summary>
    public event EventHandler CloseButtonClick;
    /// <summary>
    /// The balloon title string
    /// </summary>
    public string Title
    {
      get { return title; }
      set { title = value; }
    }

    /// <summary>
    /// The balloon content string
    /// </summary>
    public string Content
    {
      get { return content; }
      set { content = value; }
    }

    public BalloonTipIconType IconType
    {
      get { return iconType; }
      set { iconType = value; }
    }

    /// <summary>
    /// Icon for the balloon if IconType is set to UserDefined.  Otherwise set to null.
    /// </summary>
    public Icon UserDefinedIcon
    {
      get { return userDefinedIcon; }
      set { userDefinedIcon = value; }
    }

    /// <summary>
    /// Determines if the balloon has a close button in the upper right corner
    /// </summary>
    public bool ShowCloseButton
    {
      get
      {
        return showCloseButton;
      }
      set
      {
        showCloseButton = value;
      }
    }

    /// <summary>
    /// The color for the background of the balloon
    /// </summary>
    public System.Drawing.Color ColorBackground
    {
      get { return colorBackground; }
      set { colorBackground = value; }
    }

    /// <summary>
    /// The color for the border of the balloon
    /// </summary>
    public System.Drawing.Color ColorBorder
    {
      get { return colorBorder; }
      set { colorBorder = value; }
    }

    /// <summary>
    /// The color for the text of the balloon
    /// </summary>
    public System.Drawing.Color ColorText
    {
      get { return colorText; }
      set { colorText = value; }
    }

    public System.Drawing.Font FontTitle
    {
      get { return fontTitle; }
      set { fontTitle = value; }
    }

    public System.Drawing.Font FontContent
    {
      get { return fontContent; }
      set { fontContent = value; }
    }

    /// <summary>
    /// Zero or less means no automatic hiding; it is read only in ShowAt, so a change applies at
    /// the next show.
    /// </summary>
    public int TimeoutMilliseconds
    {
      get { return timeoutMilliseconds; }
      set { timeoutMilliseconds = value; }
    }

    /// <summary>
    /// Determines the maximum width of the content text, in pixels.
    /// </summary>
    public int MaxContentWidth
    {
      // Passed as the layout width to MeasureString, so the title is clipped with an ellipsis and
      // the content wraps within this many pixels.
      get { return maxContentWidth; }
      set { maxContentWidth = value; }
    }
    #endregion

    #region Native user32 calls
    [DllImport("user32")]
    private static extern IntPtr GetForegroundWindow();
    [DllImport("user32")]
    private static extern IntPtr SetForegroundWindow(IntPtr hWnd);
    [DllImport("user32")]
    private static extern bool ShowWindow(IntPtr hWnd, int cmdShow);
    #endregion
    #region Constructors and Destructors
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Default Constructor.
    /// </summary>
    public BalloonTip()
    {
      components = new System.ComponentModel.Container();
      state = BalloonState.Closed;
      colorBackground = SystemColors.Info;
      colorBorder = SystemColors.WindowFrame;
      colorText = SystemColors.InfoText;
      brush = new SolidBrush(colorBackground);
      borderPen = new Pen(colorBorder);
      balloonPath = new GraphicsPath();
      // The bold copy is kept in fontTitleDefault so Dispose can release it even after FontTitle
      // is replaced; the content font is the shared DefaultFont and is not disposed here.
      fontTitle = fontTitleDefault = new Font(DefaultFont, FontStyle.Bold);
      fontContent = DefaultFont;
      titleFormat = new StringFormat();
      titleFormat.Alignment = StringAlignment.Near;
      titleFormat.LineAlignment = StringAlignment.Center;
      titleFormat.FormatFlags = StringFormatFlags.NoWrap;
      titleFormat.Trimming = StringTrimming.EllipsisCharacter;
      contentFormat = new StringFormat();
      contentFormat.Alignment = StringAlignment.Near;
      contentFormat.LineAlignment = StringAlignment.Near;
      contentFormat.Trimming = StringTrimming.Word;
      maxContentWidth = 300;
      padding = 8;
      cornerRadius = 8;
      tailSize = 16;
      timeoutMilliseconds = 0;
      showCloseButton = true;

      // Two 14-pixel frames side by side: the left frame is a dark cross on magenta for normal
      // display, the right is a highlight square with a light cross for hover. DrawCloseButton
      // picks a frame by its source x and keys out magenta.
      closeButtonImage = new Bitmap(28, 14);
      using (Graphics graphics = Graphics.FromImage(closeButtonImage))
      {
        graphics.Clear(Color.Magenta);
        graphics.FillRectangle(SystemBrushes.Highlight, 14, 0, 14, 14);
        using (Pen pen = new Pen(SystemColors.ControlDarkDark, 2))
        {
          graphics.DrawLine(pen, 4, 4, 10, 10);
          graphics.DrawLine(pen, 10, 4, 4, 10);
        }
        using (Pen pen = new Pen(SystemColors.HighlightText, 2))
        {
          graphics.DrawLine(pen, 18, 4, 24, 10);
          graphics.DrawLine(pen, 24, 4, 18, 10);
        }
      }

      // Created in the components container, so disposing the container releases the timer.
      timer = new System.Windows.Forms.Timer(components);
      timer.Tick += new EventHandler(OnTimerTick);

      // Painting is done entirely in OnPaint with double buffering, so the Invalidate on every
      // mouse move does not flicker.
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
      AccessibleRole = AccessibleRole.ToolTip;
      BackColor = colorBackground;
      ControlBox = false;
      MaximizeBox = false;
      MinimizeBox = false;
      FormBorderStyle = FormBorderStyle.None;
      ImeMode = ImeMode.Disable;
      ShowInTaskbar = false;
      // Manual placement lets the SetBounds call in SetPosition decide where the window appears.
      StartPosition = FormStartPosition.Manual;
      TopMost = true;
    }

    /// <summary>
    /// balloonRegion stays null until the first SetPosition, hence the null check; the bitmap,
    /// formats, path and default title font are owned and released here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        brush.Dispose();
        borderPen.Dispose();
        balloonPath.Dispose();
        if (balloonRegion != null)
        {
          balloonRegion.Dispose();
        }
        titleFormat.Dispose();
        contentFormat.Dispose();
        closeButtonImage.Dispose();
        fontTitleDefault.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Initialization
    /// <summary>
    /// Returns null for types not listed and for UserDefined with no icon set; null means no icon
    /// column in the layout and no icon drawn.
    /// </summary>
    private Icon GetIcon()
    {
      switch (iconType)
      {
        case BalloonTipIconType.Info:
          return SystemIcons.Information;
        case BalloonTipIconType.Warning:
          return SystemIcons.Warning;
        case BalloonTipIconType.Error:
          return SystemIcons.Error;
        case BalloonTipIconType.UserDefined:
          return userDefinedIcon;
        default:
          return null;
      }
    }

    /// <summary>
    /// Example with no icon, close button on, title 100x15, content 200x40 and padding 8:
    /// closeSpace = 14+8 = 22, headerHeight = max(0, 15, 14) = 15, width = max(0+100+22, 200) + 16
    /// = 216, height = 8+15+8+40+8 = 79.
    /// </summary>
    private void CalculateLayout()
    {
      Size iconSize = GetIcon() != null ? SystemInformation.SmallIconSize : Size.Empty;
      int closeSize = showCloseButton ? closeButtonImage.Height : 0;
      Size titleSize;
      Size contentSize;
      using (Graphics graphics = CreateGraphics())
      {
        titleSize = Size.Ceiling(graphics.MeasureString(title, fontTitle, maxContentWidth, titleFormat));
        contentSize = Size.Ceiling(graphics.MeasureString(content, fontContent, maxContentWidth, contentFormat));
      }
      // An absent icon or close button takes no space and adds no padding gap.
      int iconSpace = iconSize.Width > 0 ? iconSize.Width + padding : 0;
      int closeSpace = closeSize > 0 ? closeSize + padding : 0;
      int headerHeight = Math.Max(Math.Max(iconSize.Height, titleSize.Height), closeSize);
      int width = Math.Max(iconSpace + titleSize.Width + closeSpace, contentSize.Width) + 2 * padding;
      // The tail starts cornerRadius+tailSize from an edge, so the body must be at least twice
      // that wide (48 with the defaults) for the tail to fit between the corner arcs.
      width = Math.Max(width, 2 * (cornerRadius + tailSize));
      int height = padding + headerHeight + padding + contentSize.Height + padding;
      balloonBounds = new Rectangle(0, 0, width, height);
      // The title gets whatever width is left between the icon column and the close-button column.
      titleBounds = new Rectangle(padding + iconSpace, padding, width - 2 * padding - iconSpace - closeSpace, headerHeight);
      closeButtonBounds = new Rectangle(width - padding - closeSize, padding, closeSize, closeSize);
      contentBounds = new Rectangle(padding, padding + headerHeight + padding, width - 2 * padding, contentSize.Height);
    }

    /// <summary>
    /// The tail goes on top when a body placed above the point would cross the working area's top,
    /// and on the right when a body extending right from the point would cross its right edge. With
    /// width 216 and body height 79, a left tail gives tipX 24 and a bottom tail gives tipY 79+16-1
    /// = 94.
    /// </summary>
    private void SetPosition(int x, int y)
    {
      Rectangle screen = Screen.FromPoint(new Point(x, y)).WorkingArea;
      int width = balloonBounds.Width;
      int bodyHeight = balloonBounds.Height;
      bool tailOnTop = y - bodyHeight - tailSize < screen.Top;
      bool tailOnRight = x - cornerRadius - tailSize + width > screen.Right;
      tipX = tailOnRight ? width - cornerRadius - tailSize : cornerRadius + tailSize;
      tipY = tailOnTop ? 0 : bodyHeight + tailSize - 1;
      if (tailOnTop)
      {
        // The tail takes the top tailSize rows, so the body and every hit-test rectangle move down
        // below it.
        balloonBounds.Offset(0, tailSize);
        contentBounds.Offset(0, tailSize);
        titleBounds.Offset(0, tailSize);
        closeButtonBounds.Offset(0, tailSize);
      }
      int tailLeft = tailOnRight ? tipX - tailSize : tipX;
      int tailRight = tailLeft + tailSize;
      // The body is one pixel smaller in each direction so the border stroke falls inside the
      // window region instead of being clipped.
      Rectangle body = new Rectangle(balloonBounds.X, balloonBounds.Y, balloonBounds.Width - 1, balloonBounds.Height - 1);
      int diameter = cornerRadius * 2;
      // The path is reused on every show, so earlier figures are cleared before tracing.
      balloonPath.Reset();
      // The outline is traced clockwise from the top-left arc. The tail triangle is inserted
      // between the two top arcs or the two bottom arcs, and on the bottom edge its points run
      // right to left to keep the direction.
      balloonPath.AddArc(body.Left, body.Top, diameter, diameter, 180, 90);
      if (tailOnTop)
      {
        balloonPath.AddLine(tailLeft, body.Top, tipX, tipY);
        balloonPath.AddLine(tipX, tipY, tailRight, body.Top);
      }
      balloonPath.AddArc(body.Right - diameter, body.Top, diameter, diameter, 270, 90);
      balloonPath.AddArc(body.Right - diameter, body.Bottom - diameter, diameter, diameter, 0, 90);
      if (!tailOnTop)
      {
        balloonPath.AddLine(tailRight, body.Bottom, tipX, tipY);
        balloonPath.AddLine(tipX, tipY, tailLeft, body.Bottom);
      }
      balloonPath.AddArc(body.Left, body.Bottom - diameter, diameter, diameter, 90, 90);
      balloonPath.CloseFigure();

      // The new region is assigned to the form before the old one is disposed, so the form never
      // refers to a disposed region.
      Region oldRegion = balloonRegion;
      balloonRegion = new Region(balloonPath);
      Region = balloonRegion;
      if (oldRegion != null)
      {
        oldRegion.Dispose();
      }
      // The window origin is the requested point minus the tip offset, and its height adds the
      // tail to the body height.
      SetBounds(x - tipX, y - tipY, width, bodyHeight + tailSize);
    }

    /// <summary>
    /// Draws the right (hover) frame only while state is CloseButtonHover; the color key makes the
    /// magenta background transparent.
    /// </summary>
    private void DrawCloseButton(Graphics graphics)
    {
      if (showCloseButton)
      {
        int size = closeButtonImage.Height;
        int sourceX = state == BalloonState.CloseButtonHover ? size : 0;
        using (ImageAttributes attributes = new ImageAttributes())
        {
          attributes.SetColorKey(Color.Magenta, Color.Magenta);
          graphics.DrawImage(closeButtonImage, closeButtonBounds, sourceX, 0, size, size, GraphicsUnit.Pixel, attributes);
        }
      }
    }
    #endregion

    #region ShowXXX/Hide methods
    /// <summary>
    /// Calling this function will actually create and display the balloon itself.
    /// </summary>
    /// <param name="title">Title for the balloon</param>
    /// <param name="content">Content (body) for the balloon</param>
    /// <param name="icontype">Icon to display</param>
    public void ShowAt(int x, int y, string title, string content, BalloonTipIconType icontype)
    {
      // The foreground window is captured first and restored at the end if showing the balloon
      // changed it, so the balloon does not take focus.
      IntPtr foregroundWindow = GetForegroundWindow();
      // Stopping the timer and clearing the fade flag lets a balloon that is already fading be
      // shown again at full opacity with a fresh timeout.
      timer.Stop();
      fading = false;
      state = BalloonState.Activated;
      this.content = content;
      this.title = title;
      showing = true;
      iconType = icontype;
      // The window stays hidden while it is measured, reshaped and moved, then SW_SHOWNOACTIVATE
      // shows it without activating it.
      Visible = false;
      CalculateLayout();
      SetPosition(x, y);
      Opacity = 1.0;
      ShowWindow(Handle, SW_SHOWNOACTIVATE);
      Invalidate();
      if (timeoutMilliseconds > 0)
      {
        // The first interval is the full timeout; OnTimerTick then shortens it for fading.
        timer.Interval = timeoutMilliseconds;
        timer.Start();
      }
      state = BalloonState.IsShown;
      if (foregroundWindow != GetForegroundWindow())
      {
        SetForegroundWindow(foregroundWindow);
      }
    }

    /// <summary>
    /// Hide the balloon if it is visible.
    /// </summary>
    public void Disappear()
    {
      // Resets the opacity so the next ShowAt starts opaque; hiding raises no event.
      state = BalloonState.Closing;
      timer.Stop();
      fading = false;
      Visible = false;
      showing = false;
      Opacity = 1.0;
      state = BalloonState.Closed;
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// Right- and middle-button messages are dropped in WndProc, so they never reach this handler.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      state = BalloonState.Pressed;
      base.OnMouseDown(e);
    }

    /// <summary>
    /// A release outside the body rectangle, including over the tail, hides the balloon. A release
    /// on the close button raises CloseButtonClick without hiding the balloon itself, and any other
    /// release inside the body raises BalloonClick.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (state == BalloonState.Pressed)
      {
        Point point = new Point(e.X, e.Y);
        if (!balloonBounds.Contains(point))
        {
          Disappear();
        }
        else
        {
          if (showCloseButton && closeButtonBounds.Contains(point))
          {
            if (CloseButtonClick != null)
            {
              CloseButtonClick(this, EventArgs.Empty);
            }
          }
          else
          {
            if (BalloonClick != null)
            {
              BalloonClick(this, EventArgs.Empty);
            }
          }
        }
      }
      // If a handler or Disappear cleared showing, the state stays Closed instead of returning to
      // IsShown.
      if (showing)
      {
        state = BalloonState.IsShown;
      }
      base.OnMouseUp(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      if (showing)
      {
        state = BalloonState.IsShown;
        Invalidate();
      }
      base.OnMouseLeave(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      // The hover state is chosen from the pointer position and read during painting; pointers
      // outside the body, such as over the tail, fall back to IsShown.
      Point point = new Point(e.X, e.Y);
      // A move while the button is held keeps the pressed state, so the release still clicks.
      if (state == BalloonState.Pressed)
      {
        base.OnMouseMove(e);
        return;
      }
      if (balloonBounds.Contains(point))
      {
        // must be checked first, since the close button is inside the balloon bounds
        if (showCloseButton && closeButtonBounds.Contains(point))
        {
          state = BalloonState.CloseButtonHover;
        }
        else if (titleBounds.Contains(point))
        {
          state = BalloonState.CaptionHover;
        }
        else
        {
          state = BalloonState.ContentHover;
        }
      }
      else
      {
        state = BalloonState.IsShown;
      }
      Invalidate();
      base.OnMouseMove(e);
    }

    /// <summary>
    /// The shared brush and pen take their colors from the fields on every paint, so color property
    /// changes show at the next repaint. The icon sits at the left padding on the title row's top
    /// edge, at the system small-icon size.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics graphics = e.Graphics;
      graphics.SmoothingMode = SmoothingMode.AntiAlias;
      brush.Color = colorBackground;
      graphics.FillPath(brush, balloonPath);
      borderPen.Color = colorBorder;
      graphics.DrawPath(borderPen, balloonPath);
      Icon icon = GetIcon();
      if (icon != null)
      {
        graphics.DrawIcon(icon, new Rectangle(new Point(balloonBounds.Left + padding, titleBounds.Top), SystemInformation.SmallIconSize));
      }
      brush.Color = colorText;
      graphics.DrawString(title, fontTitle, brush, titleBounds, titleFormat);
      graphics.DrawString(content, fontContent, brush, contentBounds, contentFormat);
      DrawCloseButton(graphics);
    }

    protected override void WndProc(ref Message m)
    {
      switch (m.Msg)
      {
        case WM_RBUTTONDOWN:
        case WM_RBUTTONUP:
        case WM_RBUTTONDBLCLICK:
        case WM_MBUTTONDOWN:
        case WM_MBUTTONUP:
        case WM_MBUTTONDBLCLICK:
          {
            // only the left button acts on the balloon
            break;
          }
        default:
          {
            // just send the other messages to the base wndproc
            base.WndProc(ref m);
            break;
          }
      }
    }

    /// <summary>
    /// The first tick after the timeout only starts the fade. Each later tick, every 50 ms, lowers
    /// the opacity by 0.1 until it is about 0.1, which takes about half a second, and then
    /// Disappear hides the window.
    /// </summary>
    private void OnTimerTick(object sender, EventArgs e)
    {
      if (!fading)
      {
        fading = true;
        timer.Interval = 50;
        return;
      }
      if (Opacity > 0.1)
      {
        Opacity -= 0.1;
      }
      else
      {
        Disappear();
      }
    }
    #endregion
  }
}
