/*
 * Tests ExtensionManager through TestProvider, which supplies one method, Twice, with a body each
 * test can change, for the TestPoint extension point. SetUp registers a fresh provider and drops
 * every compiled type, and TearDown removes the provider by name, so tests neither share bodies
 * nor hit duplicate names. The tests cover lookup by name and by delegate type, refusal of other
 * types, compile errors mapped to body lines and surviving serialization, discovery despite an
 * unloadable dependency, and cached types, rebuilds and resets. A last fixture checks what the
 * provider collection accepts.
 */
using System;
using System.CodeDom.Compiler;
using System.Configuration.Provider;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.CSharp;
using NUnit.Framework;
using TryGdiPlus.Extensions;

namespace TryGdiPlus.Tests
{
    /// <summary>
    /// The manager compiles a method of this signature from TestProvider's body, so the body sees
    /// one int parameter, value, and must return an int.
    /// </summary>
    [ExtensionPoint("TestPoint")]
    public delegate int Twice(int value);

    /// <summary>
    /// Hands one method, "Twice", whose body the test sets, for the "TestPoint" extension point.
    /// </summary>
    public class TestProvider : ExtensionStorageProvider
    {
        /// <summary>
        /// Compiled types are cached, so a change here takes effect only after a reset or a
        /// rebuild.
        /// </summary>
        public string Body = "return value * 2;";

        public override string Name
        {
            get { return "TestProvider"; }
        }

        public override Extensions.MethodInfo[] GetMethodInfoList(string extensionPointName)
        {
            // The body is read at each call, which lets a test swap it between compiles.
            return extensionPointName == "TestPoint" ? new Extensions.MethodInfo[] { new Extensions.MethodInfo("Twice", this.Body) } : new Extensions.MethodInfo[0];
        }

        public override string[] GetReferencedAssemblies(string extensionPointName)
        {
            return new string[0];
        }

        public override string[] GetUsingSectionLines(string extensionPointName)
        {
            return new string[0];
        }
    }

    [TestFixture]
    public class ExtensionManagerTests
    {
        private TestProvider _provider;

        [SetUp]
        public void Register()
        {
            this._provider = new TestProvider();
            // Resetting after the Add keeps types compiled by earlier tests from other bodies out
            // of this test.
            ExtensionManager.Providers.Add(this._provider);
            ExtensionManager.ResetAllRuntimeTypes();
        }

        [TearDown]
        public void Unregister()
        {
            // Without this removal, the next SetUp would add a second provider named TestProvider,
            // which the collection refuses.
            ExtensionManager.Providers.Remove(this._provider.Name);
        }

        [Test]
        public void ExtensionPointsAreFoundAndTheirMethodsHandedOutAsDelegates()
        {
            // an assembly whose points are registered already is loaded again by name
            ExtensionManager.LoadExtensionPoints(typeof(Twice).Assembly.FullName);
            // Rendering comes from the application's own assembly, and the name-based lookup hands
            // back its delegate type.
            Assert.That(ExtensionManager.GetExtensionPoint("Rendering").DelegateType, Is.EqualTo(typeof(Rendering)));
            Assert.That(ExtensionManager.GetExtensionPoint(typeof(Twice)).Name, Is.EqualTo("TestPoint"));

            // With the default body "return value * 2;", 21 gives 42.
            Assert.That(((Twice)ExtensionManager.GetMethod(typeof(Twice), "Twice"))(21), Is.EqualTo(42));
            // An unknown method name gives null rather than an exception.
            Assert.That(ExtensionManager.GetMethod(typeof(Twice), "Other"), Is.Null);
            // Looking the point up by name gives the same compiled methods: 5 doubles to 10.
            Assert.That(((Twice)ExtensionManager.GetMethods("TestPoint")[0])(5), Is.EqualTo(10));
        }

        [Test]
        public void TypesThatAreNotExtensionPointsAreRefused()
        {
            // string is not a delegate and EventHandler has no ExtensionPoint attribute, so both
            // are refused. An unknown point name is refused the same way.
            Assert.Throws<ArgumentException>(delegate { ExtensionManager.GetMethods(typeof(string)); });
            Assert.Throws<ArgumentException>(delegate { ExtensionManager.GetMethod(typeof(EventHandler), "Twice"); });
            Assert.Throws<ArgumentException>(delegate { ExtensionManager.GetRuntimeType("NoSuchPoint"); });
        }

        [Test]
        public void CompileErrorsCarryTheSourceAndMapBackToTheMethodBody()
        {
            // A two-line body whose error sits on its second line.
            this._provider.Body = "int a = 1;\nreturn a + undefinedName;";
            CompilerErrorException exception = Assert.Throws<CompilerErrorException>(delegate { ExtensionManager.GetMethods(typeof(Twice)); });

            // The range holds the lines of the generated source where the body sits. A two-line
            // body gives End - Start of 1, so End is the body's last line.
            Range body = exception.GetMethodBodyOffset("Twice");
            Assert.That(body.End - body.Start, Is.EqualTo(1));
            CompilerError error = exception.CompilerResults.Errors[0];
            // Subtracting body.Start turns a source line into a body line: here 1, the second
            // line, where undefinedName is.
            Assert.That(error.Line - body.Start, Is.EqualTo(1));
            Assert.That(exception.CodeSource, Is.StringContaining("return a + undefinedName;"));
            // A method name the source lacks gives Range.Empty.
            Assert.That(exception.GetMethodBodyOffset("Other"), Is.EqualTo(Range.Empty));
            // Here - gives the overlap of two ranges: (1,5) and (3,9) share (3,5), while (1,2) and
            // (3,9) share nothing.
            Assert.That(new Range(1, 5) - new Range(3, 9), Is.EqualTo(new Range(3, 5)));
            Assert.That(new Range(1, 2) - new Range(3, 9), Is.EqualTo(Range.Empty));

            // as when it crosses an application domain
            using (MemoryStream stream = new MemoryStream())
            {
                // The body offsets and compiler results must survive a BinaryFormatter round trip.
                new BinaryFormatter().Serialize(stream, exception);
                stream.Position = 0;
                CompilerErrorException restored = (CompilerErrorException)new BinaryFormatter().Deserialize(stream);
                Assert.That(restored.GetMethodBodyOffset("Twice"), Is.EqualTo(body));
                Assert.That(restored.CompilerResults.Errors[0].ErrorText, Is.EqualTo(error.ErrorText));
            }
        }

        [Test]
        public void ExtensionPointsAreFoundBesideTypesWhoseDependencyCannotBeLoaded()
        {
            // A fresh folder per run keeps the two compiled assemblies apart from any earlier run.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            CSharpCodeProvider compiler = new CSharpCodeProvider();
            CompilerParameters gone = new CompilerParameters(new string[0], Path.Combine(folder, "Gone.dll"));
            compiler.CompileAssemblyFromSource(gone, "public class Gone { }");
            CompilerParameters points = new CompilerParameters(new string[] { gone.OutputAssembly, typeof(ExtensionPointAttribute).Assembly.Location }, Path.Combine(folder, "Points.dll"));
            // Points.dll references Gone.dll and the extensions assembly, so both Left's base
            // class and the attribute resolve at compile time.
            compiler.CompileAssemblyFromSource(points, "public class Left : Gone { } [TryGdiPlus.Extensions.ExtensionPoint(\"LeftPoint\")] public delegate void Found();");
            // With Gone.dll deleted, Left can no longer be loaded, while Found still can.
            File.Delete(gone.OutputAssembly);

            // Nothing but LoadFrom runs before the lookup, so the point must be found from the
            // loaded assembly alone.
            Assembly.LoadFrom(points.OutputAssembly);
            Assert.That(ExtensionManager.GetExtensionPoint("LeftPoint"), Is.Not.Null);
            Directory.Delete(folder, true);
        }

        [Test]
        public void RebuildKeepsTheOldTypeWhenTheNewSourceFails()
        {
            // The first request compiles the type and caches it.
            Type compiled = ExtensionManager.GetRuntimeType(typeof(Twice));
            this._provider.Body = "return undefinedName;";

            // The failing rebuild throws, and the type compiled before stays in place.
            Assert.Throws<CompilerErrorException>(delegate { ExtensionManager.TryRebuildRuntimeType(typeof(Twice)); });
            Assert.That(ExtensionManager.GetRuntimeType(typeof(Twice)), Is.SameAs(compiled));
        }

        [Test]
        public void ResetForcesANewCompile()
        {
            Type compiled = ExtensionManager.GetRuntimeType(typeof(Twice));
            this._provider.Body = "return value * 3;";
            // Changing the body alone does not recompile: the cached type comes back.
            Assert.That(ExtensionManager.GetRuntimeType(typeof(Twice)), Is.SameAs(compiled));

            ExtensionManager.ResetRuntimeType(typeof(Twice));
            // After the reset, the new body is compiled, so 5 times 3 gives 15.
            Assert.That(((Twice)ExtensionManager.GetMethods(typeof(Twice))[0])(5), Is.EqualTo(15));
        }
    }

    [TestFixture]
    public class ExtensionStorageProviderCollectionTests
    {
        /// <summary>
        /// A provider that is not an ExtensionStorageProvider.
        /// </summary>
        private class OtherProvider : ProviderBase
        {
        }

        [Test]
        public void OnlyExtensionStorageProvidersAreAddedAndEachNameOnce()
        {
            ExtensionStorageProviderCollection providers = new ExtensionStorageProviderCollection();
            // null and a provider of the wrong kind are refused with different exception types.
            Assert.Throws<ArgumentNullException>(delegate { providers.Add(null); });
            Assert.Throws<ArgumentException>(delegate { providers.Add(new OtherProvider()); });

            providers.AddArray(new ExtensionStorageProvider[] { new TestProvider() });
            Assert.That(providers["TestProvider"], Is.Not.Null);
            // A second provider with the same name is refused.
            Assert.Throws<ArgumentException>(delegate { providers.AddArray(new ExtensionStorageProvider[] { new TestProvider() }); });
        }
    }
}
