using System;

namespace OBSATIA
{
    public partial class MainWindow
    {
        public void FileGenerator(double lineRate)
        {
            throw new NotImplementedException("Si5346 register plan: ML.SI5346Class.CalculateOutput and MainWindow.FileGenerator on \"Apply line rate\"");
        }
    }
}
