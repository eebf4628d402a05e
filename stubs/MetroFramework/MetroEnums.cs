// Stand-in for MetroFramework: the style enums that the program's forms set.

namespace MetroFramework
{
    public enum MetroLabelWeight
    {
        Regular,
        Bold
    }

    public enum MetroThemeStyle
    {
        Light
    }

    public enum MetroColorStyle
    {
        Blue,
        White
    }

    public enum MetroTextBoxSize
    {
        Small,
        Tall
    }

    public enum MetroComboBoxSize
    {
        Small
    }

    public enum MetroCheckBoxSize
    {
        Small,
        Medium
    }
}
