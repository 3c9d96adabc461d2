using System.Windows;

namespace RagDoram
{
    public partial class App : Application
    {
    }
}
