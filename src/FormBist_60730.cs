namespace UnitedUI
{
    /// <summary>
    /// BIST 60730: the same tests and options as FormBist, shown in a Define slot of its own
    /// </summary>
    class FormBist_60730 : FormBist
    {
        public FormBist_60730() : base("BIST 60730") { }

        protected override void Link(bool open)
        {
            Define.FrmBist60730 = open ? this : null;
            Define.GV.delDisplayBistResult60730 = DisplayBistResult;
            Define.GV.delDisplayBistOptions60730 = DisplayBistOptions;
        }
    }
}
