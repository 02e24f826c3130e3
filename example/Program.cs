/* Does the GeneXus runtime's part: creates the component on a SQLite file, sets the key, runs ScanKeyStart0173
   and prints every public field.
   dotnet run --project example -- <db file> <EmpresaId> <FEFechaAlta yyyy-MM-dd> <FECabId> */
using System;
using System.Globalization;
using System.Reflection;
using GeneXus.Programs;

facturaelectronica_bc bc = new facturaelectronica_bc( "Data Source=" + args[0]) ;
bc.A1EmpresaId = short.Parse( args[1], CultureInfo.InvariantCulture) ;
bc.A2FEFechaAlta = DateTime.ParseExact( args[2], "yyyy-MM-dd", CultureInfo.InvariantCulture) ;
bc.A3FECabId = long.Parse( args[3], CultureInfo.InvariantCulture) ;
bc.ScanKeyStart0173( ) ;
// GetFields() lists only public fields, leaving out private cursor buffers.
foreach ( FieldInfo field in typeof( facturaelectronica_bc).GetFields( ) )
{
   // Invariant culture prints dates and decimals alike everywhere.
   Console.WriteLine( field.Name + " = " + Convert.ToString( field.GetValue( bc), CultureInfo.InvariantCulture)) ;
}
