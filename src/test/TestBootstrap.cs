/*
 * Context view that creates the test context when it starts.
 */
using strange.extensions.context.impl;


namespace torverix.test
{
    public class TestBootstrap : ContextView
    {
        void Start()
        {
            context = new MyTestContext(this);
        }
    }
}
