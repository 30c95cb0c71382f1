namespace Shell
{
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;

  public partial class HomeScreen : IShellItem, IPaintable
  {
    private string caption;
    private bool isPressed = false;
    private string startText = "start";
    private int startWidth = 0x49;
    private HostWindow hostWindow;
    private Rectangle bounds;
    private Rectangle startBounds;
    private HomeScreen applied;

    public HomeScreen()
    {
      this.hostWindow = new HostWindow(SettingsForm.Instance.rootControl, this);
      this.Initialize();
    }

    public void Initialize()
    {
      // Cleared first so the copy below does not keep a link to the previous copy.
      this.applied = null;
      this.startText = (string)SettingsForm.LoadValue("StartText", "start");
      this.startWidth = SettingsForm.LoadNumber("StartWidth", 0x49);
      this.caption = "Start button";
      // A shallow copy of the just-loaded values. The settings events change this object's fields,
      // not the copy's, so Text and Width keep the loaded values until Initialize runs again, as
      // Reset does.
      this.applied = (HomeScreen)this.MemberwiseClone();
    }

    // the text and width that the taskbar's start button shows: the loaded ones, not the page's pending ones
    internal string Text
    {
      get { return this.applied.startText; }
    }

    internal int Width
    {
      get { return this.applied.startWidth; }
    }

    public string DisplayName
    {
      get { return this.caption; }
    }

    public string GetModuleKey()
    {
      return "StartButton";
    }

    public void Reset()
    {
      this.Initialize();
    }

    public void HandleSettingsEvent(Control sender, eXPerience.EventType eventType, object eventObject)
    {
      SettingsForm form = SettingsForm.Instance;
      switch (eventType)
      {
        case eXPerience.EventType.AfterDialogInit:
          form.textBox1.Text = this.startText;
          form.ShowRow(form.nameLabel, "Text", form.textBox1);
          // The width can be chosen from 30 to 120.
          form.ShowNumber(form.sizeLabel, "Width", form.numericUpDown1, 30, 120, this.startWidth);
          // Setting the controls up does not count as a change, so there is no repaint.
          return;
        case eXPerience.EventType.TextChanged:
          this.startText = (string)eventObject;
          break;
        case eXPerience.EventType.ValueChanged:
          this.startWidth = (int)eventObject;
          break;
        case eXPerience.EventType.OnDialogClose:
          // Saving does not touch applied; the new values reach Text and Width only after
          // Initialize.
          SettingsForm.SaveValues(eventObject, "StartText", this.startText, "StartWidth", this.startWidth);
          return;
        default:
          return;
      }
      // Only a text or width change gets here; it drops the cached preview and repaints.
      this.hostWindow.Invalidate();
    }

    public void Release()
    {
      // The setter disposes the cached preview image.
      this.hostWindow.CachedImage = null;
    }

    // The preview: the start button at its width on a piece of the taskbar.
    public void PaintContent(Graphics g, Rectangle RotatedArea)
    {
      IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
      // A 26-pixel strip along the bottom of the area. The start button uses the pending
      // startWidth, so the preview follows the edits.
      this.bounds = new Rectangle(RotatedArea.X, RotatedArea.Bottom - 26, RotatedArea.Width, 26);
      this.startBounds = new Rectangle(this.bounds.X, this.bounds.Y, this.startWidth, this.bounds.Height);
      SolidBrush brush = new SolidBrush(colors[eXPerience.ThemeColors.TaskBarBody]);
      g.FillRectangle(brush, this.bounds);
      brush.Color = colors[eXPerience.ThemeColors.StartButton];
      g.FillRectangle(brush, this.startBounds);
      brush.Color = colors[eXPerience.ThemeColors.StartButtonText];
      // The text sits 18 pixels in from the button's left edge and 6 down from its top.
      g.DrawString(this.startText, AppSettings.MediumBoldFont, brush, this.startBounds.X + 18, this.startBounds.Y + 6);
      brush.Dispose();
    }
  }
}
