/*
 * Exposes an int position through a getter and setter pair.
 */
using IKVM.Runtime;

namespace de.cyteren.integration.uci.java.v22.types
{
public interface Positionable
{
	int getPosition();

	void setPosition(int i);

}

}
