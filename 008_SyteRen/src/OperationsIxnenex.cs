using System;

namespace SyteRen
{
    class RegisterIxnenexLoaderPERUSER : ProcessOperation
    {
        public override void Do(string[] args)
        {
            // The base step always runs first, even when no arguments were given.
            base.Do(args);
            // An empty args array or a null first argument throws here, and the empty catch
            // swallows it, so Do still returns normally after the base step.
            try
            {
                // Ordinal matching is case-sensitive. A first argument of
                // "UnRegisterIxnenexLoaderPERUSER" also contains this name, at index 2.
                args[0].ToString().IndexOf("RegisterIxnenexLoaderPERUSER", StringComparison.Ordinal);
            }
            catch (Exception)
            {
            }
        }
    }
    class UnRegisterIxnenexLoaderPERUSER : ProcessOperation
    {
        public override void Do(string[] args)
        {
            base.Do(args);
            try
            {
                args[0].ToString().IndexOf("UnRegisterIxnenexLoaderPERUSER", StringComparison.Ordinal);
            }
            catch (Exception)
            {
            }
        }
    }
    class RegisterIxnenexLoaderPERMACHINE : ProcessOperation
    {
        public override void Do(string[] args)
        {
            base.Do(args);
            try
            {
                args[0].ToString().IndexOf("RegisterIxnenexLoaderPERMACHINE", StringComparison.Ordinal);
            }
            catch (Exception)
            {
            }
        }
    }
    class UnRegisterIxnenexLoaderPERMACHINE : ProcessOperation
    {
        public override void Do(string[] args)
        {
            base.Do(args);
            try
            {
                args[0].ToString().IndexOf("UnRegisterIxnenexLoaderPERMACHINE", StringComparison.Ordinal);
            }
            catch (Exception)
            {
            }
        }
    }
}
