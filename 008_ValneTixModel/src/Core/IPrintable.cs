/*
 * Marks an object with a settable printed flag.
 */
namespace ValneTix.Model.Core
{
	public interface IPrintable { bool IsPrinted { get; set; } }
}
