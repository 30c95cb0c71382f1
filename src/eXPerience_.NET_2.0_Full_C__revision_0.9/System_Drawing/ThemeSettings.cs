namespace Shell
{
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
    }
  }
}
