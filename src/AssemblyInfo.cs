using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// 一般情報
// アセンブリまたは個々の変更時に変更される情報の集合は、アセンブリ属性
// に付加されます。
[assembly: AssemblyTitle("LCRLink")]
[assembly: AssemblyDescription("交流 LCR メータを制御するアプリケーション")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Devices Ltd.")]
[assembly: AssemblyProduct("LCRLink")]
[assembly: AssemblyCopyright("Copyright (c) 2020 Example Devices Ltd.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// ComVisible を false に設定すると、このアセンブリ内の型は COM コンポーネントに対して
// 表示されません。このアセンブリ内の型に 
// 外部からアクセスする場合は、その型の ComVisible 属性を true に設定します。
[assembly: ComVisible(false)]

// このプロジェクトが COM に公開される場合、次の GUID は typelib の ID を
// 表します。
[assembly: Guid("1fbed2dc-8c9a-4e9d-9bcd-79941a2f04c1")]

// アセンブリのバージョン情報は、次の 4 つの値で構成されています。
//
//      メジャー バージョン
//      マイナー バージョン 
//      ビルド番号
//      Revision
//
// すべての値を指定するか、下に示すように '*' を使用してビルドおよび Revision 番号を 
// 既定値にすることができます:
[assembly: AssemblyVersion("1.0.3.0")]
[assembly: AssemblyFileVersion("1.0.3")]

// テストから内部クラスを参照する
[assembly: InternalsVisibleTo("LCRLink.Tests")]
