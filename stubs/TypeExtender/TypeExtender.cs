// Stand-in for TypeExtender (Extender.TypeExtender): emits, at run time, a public class deriving from a
// base type with added read/write auto-properties. Only the members the project calls.
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Extender
{
    public class TypeExtender
    {
        private readonly TypeBuilder _builder;
        private Type _type;

        public TypeExtender(string className, Type baseType)
        {
            var asm = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(className + "_" + Guid.NewGuid().ToString("N")), AssemblyBuilderAccess.Run);
            var module = asm.DefineDynamicModule(className);
            _builder = module.DefineType(className, TypeAttributes.Public | TypeAttributes.Class, baseType);
            _builder.DefineDefaultConstructor(MethodAttributes.Public);
        }

        public void AddProperty(string propertyName, Type propertyType, bool isReadOnly)
        {
            var field = _builder.DefineField("_" + propertyName, propertyType, FieldAttributes.Private);
            var property = _builder.DefineProperty(propertyName, PropertyAttributes.None, propertyType, null);
            const MethodAttributes attrs = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;

            var getter = _builder.DefineMethod("get_" + propertyName, attrs, propertyType, Type.EmptyTypes);
            var il = getter.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Ret);
            property.SetGetMethod(getter);

            // A read-only property still gets a private setter, so values can be set by reflection.
            var setter = _builder.DefineMethod("set_" + propertyName, isReadOnly ? (attrs & ~MethodAttributes.Public) | MethodAttributes.Private : attrs, null, new[] { propertyType });
            il = setter.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, field);
            il.Emit(OpCodes.Ret);
            property.SetSetMethod(setter);
        }

        public Type FetchType()
        {
            return _type ?? (_type = _builder.CreateType());
        }
    }
}
