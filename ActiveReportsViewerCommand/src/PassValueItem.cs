/*
 * Pairs a pass-value source with its target; both are untyped and set at construction.
 */
namespace ActiveReportsViewerCommand
{
    public class PassValueItem
    {
        public object Source { get; set; }
        public object Target { get; set; }

        public PassValueItem(object source, object target)
        {
            Source = source;
            Target = target;
        }
    }
}
