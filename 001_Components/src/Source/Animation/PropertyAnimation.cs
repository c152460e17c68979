namespace Lormemex.Cogs.Animation
{
    public class PropertyAnimation<T> : Animation
    {
        private object target;
        private string propertyName;

        public PropertyAnimation(object target, string propertyName)
        {
            this.target = target;
            this.propertyName = propertyName;
            Start = default(T);
            End = default(T);
        }


        public T Start { get; set; }

        public T End { get; set; }

        public override void Update(double time)
        {
        }
    }
}
