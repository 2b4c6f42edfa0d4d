// Stands in for the Java callable wrappers Xamarin generates: a java.lang.reflect.Proxy handler that
// forwards every call on a Java interface to the C# object whose GCHandle is `id`.
public final class NativeInvocationHandler implements java.lang.reflect.InvocationHandler {
	final long id;
	NativeInvocationHandler(long id) { this.id = id; }
	public native Object invoke(Object proxy, java.lang.reflect.Method method, Object[] args);
}
