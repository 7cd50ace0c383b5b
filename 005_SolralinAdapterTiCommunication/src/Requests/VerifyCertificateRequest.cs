/*
 * Pairs certificate bytes with the time at which to check their validity.
 */
using System;

namespace SolralinAdapter.TiCommunication.Requests;

public record VerifyCertificateRequest(DateTime VerificationTime, byte[] Base64EncodedCertificate);
