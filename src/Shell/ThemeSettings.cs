namespace Shell
{
  using System.Collections;
  using System.Reflection;

  internal partial class ThemeSettings : IShellItem
  {
    private string value01;
    private string value02;
    private string value03;
    private string value04;
    private string value05;
    private string value06;
    private string value07;
    private string value08;
    private string value09;
    private string value10;
    private string value11;
    private string value12;
    private string value13;
    private string value14;
    private string value15;
    private string value16;
    private string value17;
    private string value18;
    private int currentIndex = 0;
    private Hashtable indexes = new Hashtable();
    private ThemeSettings applied;

    public ThemeSettings()
    {
      this.InitializeStep1();
      this.InitializeStep2();
      this.InitializeStep3();
      this.InitializeStep4();
      this.InitializeStep5();
      this.InitializeStep6();
      this.InitializeStep7();
      this.InitializeStep8();
      this.InitializeStep9();
      // The menus read from this copy, so edits written to the fields by TextChanged only show
      // there after the next Initialize.
      this.applied = (ThemeSettings)this.MemberwiseClone();
    }

    // The text of index (Text01..Text18) goes into its field (value01..value18); text is the label it stands for.
    private void Load(int index, string text)
    {
      // A label loaded twice keeps only its last index.
      this.indexes[text] = index;
      this.Field(index).SetValue(this, SettingsForm.LoadValue(this.Name(index), text));
    }

    private string Name(int index)
    {
      // Index 0 gives "Text01" and index 17 gives "Text18", the same two digits as the field
      // names.
      return "Text" + (index + 1).ToString("00");
    }

    private FieldInfo Field(int index)
    {
      // The index must be 0..17; outside that range GetField returns null, and the following
      // GetValue or SetValue throws.
      return typeof(ThemeSettings).GetField("value" + (index + 1).ToString("00"), BindingFlags.NonPublic | BindingFlags.Instance);
    }

    private void InitializeStep1()
    {
      this.Load(0, "All Programs");
      this.Load(1, "My Documents");
    }

    private void InitializeStep2()
    {
      this.Load(2, "My Device");
      this.Load(3, "Control Panel");
    }

    private void InitializeStep3()
    {
      this.Load(4, "Help");
      this.Load(5, "Find");
    }

    private void InitializeStep4()
    {
      this.Load(6, "Run");
      this.Load(7, "Exit");
    }

    private void InitializeStep5()
    {
      this.Load(8, "Power Off");
      this.Load(9, "Soft Reset");
    }

    private void InitializeStep6()
    {
      this.Load(10, "Safe Exit");
      this.Load(11, "Hard Reset");
    }

    private void InitializeStep7()
    {
      this.Load(12, "Running Programs");
      this.Load(13, "Go Today");
    }

    private void InitializeStep8()
    {
      this.Load(14, "Free Memory");
      this.Load(15, "Screen Orientation");
    }

    private void InitializeStep9()
    {
      this.Load(16, "Main Battery");
      this.Load(17, "Backup Battery");
    }

    public string DisplayName
    {
      get { return "Texts"; }
    }

    public string GetModuleKey()
    {
      return "Texts";
    }

    public void Reset()
    {
      this.Initialize();
    }

    public void HandleSettingsEvent(System.Windows.Forms.Control sender, eXPerience.EventType eventType, object eventObject)
    {
      SettingsForm form = SettingsForm.Instance;
      switch (eventType)
      {
        case eXPerience.EventType.AfterDialogInit:
          // 18 must match the fields value01..value18.
          object[] texts = new object[18];
          for (int i = 0; i < texts.Length; i++)
          {
            texts[i] = this.Field(i).GetValue(this);
          }
          form.ShowChoice(form.iconLabel, "Text of", form.comboBox2, texts, this.currentIndex);
          form.textBox1.Text = (string)texts[this.currentIndex];
          form.ShowRow(form.nameLabel, "New text", form.textBox1);
          return;
        case eXPerience.EventType.SelectedIndexChanged:
          // The selected position in the combo box is used directly as the field index.
          this.currentIndex = (int)eventObject;
          form.textBox1.Text = (string)this.Field(this.currentIndex).GetValue(this);
          return;
        case eXPerience.EventType.TextChanged:
          this.Field(this.currentIndex).SetValue(this, eventObject);
          return;
        case eXPerience.EventType.OnDialogClose:
          // 36 slots hold 18 name/value pairs in order: "Text01", value01, "Text02", value02 and
          // so on.
          object[] values = new object[36];
          for (int i = 0; i < 18; i++)
          {
            values[i * 2] = this.Name(i);
            values[i * 2 + 1] = this.Field(i).GetValue(this);
          }
          SettingsForm.SaveValues(eventObject, values);
          return;
      }
    }

    public void Initialize()
    {
      // Cleared first so that the clone taken below does not keep a reference to the previous
      // copy; until then the indexer cannot be used.
      this.applied = null;
      this.InitializeStep1();
      this.InitializeStep2();
      this.InitializeStep3();
      this.InitializeStep4();
      this.InitializeStep5();
      this.InitializeStep6();
      this.InitializeStep7();
      this.InitializeStep8();
      this.InitializeStep9();
      this.applied = (ThemeSettings)this.MemberwiseClone();
    }

    // The loaded text that the menus show for a label (not the page's pending one); a label without a text shows itself.
    internal string this[string label]
    {
      get
      {
        object index = this.indexes[label];
        // A label never passed to Load comes back unchanged.
        return index == null ? label : (string)this.Field((int)index).GetValue(this.applied);
      }
    }

    public void Release()
    {
    }
  }
}
