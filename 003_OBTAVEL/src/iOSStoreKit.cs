/*
 * Declares seven StoreKit callback signatures: product loading receives a StoreKitProduct array,
 * the four transaction events a product identifier, and both failure events an error message.
 */
using UnityEngine;

public delegate void ProductsLoadedEventHandler(StoreKitProduct[] products);
public delegate void TransactionCancelledEventHandler(string productIdentifier);
public delegate void TransactionFailedEventHandler(string productIdentifier, string errorMessage);
public delegate void TransactionPurchasedEventHandler(string productIdentifier);
public delegate void TransactionRestoredEventHandler(string productIdentifier);
public delegate void RestoreCompletedEventHandler();
public delegate void RestoreFailedEventHandler(string errorMessage);
