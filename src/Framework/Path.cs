/*
 * Class with no fields or behaviour beyond a parameterless constructor.
 */
namespace Framework
{
    public class Path
    {
        public Path()
        {

        }
    }
}
