/*
 * Strange context for running tests: it maps StartContextSignal to StartTestContextCommand, bound
 * with Once so it fires at most once, and registers itself as firstContext.
 */
using UnityEngine;
using torverix.common;
using torverix.test.controllers;


namespace torverix.test
{
    public class MyTestContext : SignalContext
    {
        public MyTestContext(MonoBehaviour contextView) : base(contextView)
        {
        }


        protected override void mapBindings()
        {
            base.mapBindings();

            Debug.Log("Starting test Context...");

            commandBinder.Bind<StartContextSignal>().To<StartTestContextCommand>().Once();


            firstContext = this;
        }


        protected override void postBindings()
        {
            base.postBindings();
        }


        public override void OnRemove()
        {
            base.OnRemove();
        }
    }
}
