namespace com.bribevex.Utility {
}
